/*
 * Keeps a marker hidden until Show gives it a target, then moves it every frame onto that target,
 * projecting 3D targets to screen space through the main camera.
 */
using UnityEngine;

public class TippVignette : MonoBehaviour {

	Transform target;
	bool       target2D;

	#region Public Methods

		public void Initialization( Game game)
		{
			gameObject.SetActive(false);
		}

		public void Show( Transform target)
		{
			this.target = target;
			// A RectTransform marks a UI target whose position is copied as it is.
			if( target.GetComponent<RectTransform>())
			{
				target2D = true;
			}
			else
			{
				target2D = false;
			}
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
			
	#endregion

	void Update () 
	{
		if( target == null)
		{
			return;
		}
		if( target2D)
		{
			transform.position = target.position;
		}
		else
		{
			transform.position = Camera.main.WorldToScreenPoint(target.position);
		}
	}
	

}
