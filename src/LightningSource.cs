using UnityEngine;

/// <summary>
/// Shows its lightning bolt for a moment: once for each StrikeOnce, and now and then on its own
/// while strikeRandomly is set, on average once every strikeRandomlyRate frames.
/// </summary>
public class LightningSource : MonoBehaviour
{
    public bool strikeRandomly;
    public int strikeRandomlyRate = 50;

    [SerializeField] private GameObject bolt;
    [SerializeField] private float strikeDuration = 0.1f;

    private float strikeTimeLeft;

    void Awake()
    {
        bolt.SetActive(false);
    }

    public void StrikeOnce()
    {
        strikeTimeLeft = strikeDuration;
        bolt.SetActive(true);
    }

    void Update()
    {
        if (strikeRandomly && Random.Range(0, Mathf.Max(strikeRandomlyRate, 1)) == 0)
        {
            StrikeOnce();
        }

        if (strikeTimeLeft <= 0) return;

        strikeTimeLeft -= Time.deltaTime;
        if (strikeTimeLeft <= 0)
        {
            bolt.SetActive(false);
        }
    }
}
