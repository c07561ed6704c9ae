using UnityEngine;

/// <summary>
/// Flash at a weapon's muzzle: Flash shows it for a moment after a shot, Hide takes it away at once.
/// </summary>
public class MuzzleFlash : MonoBehaviour
{
    [SerializeField] private GameObject flash;
    [SerializeField] private float flashDuration = 0.05f;

    private float flashTimeLeft;

    void Awake()
    {
        Hide();
    }

    public void Flash()
    {
        flashTimeLeft = flashDuration;
        flash.SetActive(true);
    }

    public void Hide()
    {
        flashTimeLeft = 0;
        flash.SetActive(false);
    }

    void Update()
    {
        if (flashTimeLeft <= 0) return;

        flashTimeLeft -= Time.deltaTime;
        if (flashTimeLeft <= 0)
        {
            Hide();
        }
    }
}
