/*
 * Exit closes the running application through Application.Quit.
 */
using UnityEngine;

public class CreatorExitButton : MonoBehaviour
{
	public void Exit()
	{
		Application.Quit();
	}
}
