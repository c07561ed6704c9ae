using UnityEngine;

public class Spellshot : MonoBehaviour {


    public float rotationSpeed;
    

    // Update is called once per frame
    void Update () {

        // Spins about local z. The factor 75 scales the inspector speed into degrees per second.
        transform.Rotate (0f, 0f, rotationSpeed * Time.deltaTime * 75f);

    }
}
