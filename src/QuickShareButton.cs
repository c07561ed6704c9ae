using UnityEngine;

/// <summary>
/// Behaviour comes entirely from TalnovoButton.
/// </summary>
public class QuickShareButton : TalnovoButton
{
}
