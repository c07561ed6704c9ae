/*
 * Unity component that keeps the Google Analytics settings and creates one GoogleAnalyticsForApps
 * client, either on first read of analytics when autoConnect is set or when Connect is called.
 */
using UnityEngine;

public class CGoogleAnalytics : MonoBehaviour {

	public string appname;
	public string appversion = "0.0.1";
	public string profileId;
	public bool autoConnect = true;

	private GoogleAnalyticsForApps m_ga;
	public GoogleAnalyticsForApps analytics
	{ 
		get
		{
			if( m_ga == null && autoConnect )
			{
				this.Connect();
			}
			return m_ga; 
		}
	}

	void Start () {
	}
	
	void Update () {
	}
	
	public void Connect()
	{
		if (m_ga == null) {
						// The client is built only while m_ga is null, so calling Connect again
						// keeps the existing client.
						m_ga = new GoogleAnalyticsForApps (profileId, appname, appversion, this);
				}
	}
}
