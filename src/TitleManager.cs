/*
 * A lazy singleton, found by object name, that builds the signed, packed login request from the
 * bridge's user name, session ID and ticket, and quits the application when called.
 */
using UnityEngine;

public class TitleManager : MonoBehaviour
{
	private const string		OBJECT_NAME				= "title_manager";
	
	private static TitleManager				m_Instance	= null;
	
	private string					m_LoginData;
	
	// The login request for the game server, which is not rebuilt here.
	public string loginData
	{
		get{ return m_LoginData; }
	}
	
	public static TitleManager Instance()
	{
		if( m_Instance == null ) {
			// Find only returns an active object, so Instance stays null until one named
			// title_manager is active and tries again on each call.
			GameObject	obj = GameObject.Find( OBJECT_NAME );
			
			if( obj != null ) {
				m_Instance = obj.GetComponent<TitleManager>();
			}
		}
		
		return m_Instance;
	}
	
	public void StartPlatformsLogin()
	{
		PlatformsUnity	platforms = PlatformsUnity.Instance;
		// One time string goes into both the signature and the request, so the tests read it from
		// the fourth field and check the signature against it.
		string			time = PlatformsUlti.CurrentTime();
		string			sign = PlatformsUlti.DESSginRegister( platforms.userName, platforms.loginSid, PlatformsUlti.PlatformName, time );
		
		m_LoginData = PlatformsUlti.ToTransData( platforms.userName, platforms.loginSid, platforms.ticketId, time, sign );
	}
	
	public void _ND91QuitCallBack()
	{
		Application.Quit();
	}
}
