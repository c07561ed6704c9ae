// Stand-in for Realistic Car Controller v3's RCC_Camera: follows the player's car from behind and
// above, looking at it.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    // Set by the game when the player gets in; no scene sets it.
    public Transform _playerCar { get; set; }

    internal float distance = 6f;
    internal float height = 2f;

    void LateUpdate()
    {
        if (_playerCar == null)
        {
            return;
        }

        Vector3 forward = _playerCar.forward;
        Vector3 heading = new Vector3(forward.x, 0f, forward.z).normalized;
        transform.position = _playerCar.position - heading * distance + Vector3.up * height;
        transform.LookAt(_playerCar.position + Vector3.up * (height * 0.5f));
    }
}
