// Stand-in for the tank controller's RTC_UIMobileButtons: marks the on-screen tank controls; the game
// feeds the tank from its own input (X_Controls_Tank), so it does nothing itself.
using UnityEngine;

public class RTC_UIMobileButtons : MonoBehaviour
{
}
