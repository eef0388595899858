/*
 * Shows a maintenance notice window and drives it through a per-frame state machine. Start loads
 * the window prefab hidden, and OpenMaintenanceWindow starts a fade-in. While the notice loops,
 * the body text with the remaining hours and minutes is rebuilt every frame. A finish call reveals
 * the OK button, and a tap or a close call fades the window out and hides it. Each transition goes
 * through _ChangeState, which runs the old state's exit step and then the new state's init step,
 * while Update runs the current state's update step.
 */
using UnityEngine;

public class MaintenanceManager : MonoBehaviour
{
	/// <summary>
	/// NONE is set by Awake; CLOSED is reached only once the fade-out finishes, and both let
	/// OpenMaintenanceWindow start again.
	/// </summary>
	enum EMaintenanceState
	{
		eSTATE_MAINTENANCE_NONE = -1,
		eSTATE_MAINTENANCE_TEXT_IN,
		eSTATE_MAINTENANCE_TEXT_LOOP,
		eSTATE_MAINTENANCE_TEXT_FINISH,
		eSTATE_MAINTENANCE_TEXT_OUT,
		eSTATE_MAINTENANCE_CLOSED,
		eSTATE_MAINTENANCE_MAX,
	}
	
	/// <summary>
	/// Name of the scene object that Instance() searches for to find the manager component.
	/// </summary>
	private const string		OBJECT_NAME				= "maintenance_dialog";
	/// <summary>
	/// Prefab name, used both in the load path and as the third argument passed to AssetLoadObject.
	/// </summary>
	private const string		UI_RESOURCE_NAME		= "maintenance_text";
	
	/// <summary>
	/// Text IDs looked up through TextData for the label before the time, the hour unit and the
	/// minute unit; each has a built-in fallback string.
	/// </summary>
	private const int			TEXT_ID_REST_INFO		= 120004;
	private const int			TEXT_ID_REST_HOUR		= 120007;
	private const int			TEXT_ID_REST_MIN		= 120008;
	
	/// <summary>
	/// Cached by Instance(); stays null until an object named OBJECT_NAME carrying this component
	/// is found.
	/// </summary>
	private static MaintenanceManager				m_Instance	= null;
	
	private EMaintenanceState		m_State;
	/// <summary>
	/// Seconds spent in the current state: zeroed in _InitState and advanced by Time.deltaTime
	/// after each state update.
	/// </summary>
	private float					m_Time;
	
	/// <summary>
	/// Created in Start; it must exist before OpenMaintenanceWindow is called, because the fade-in
	/// step uses it directly.
	/// </summary>
	private GameObject				m_WindowObj;
	
	private int						m_RestSecond;
	private string					m_TitleString;
	private string					m_InfoString;
	
	/// <summary>
	/// Read every frame in the loop state, so changing it while the window shows updates the
	/// displayed hours and minutes on the next frame.
	/// </summary>
	public int restSecond
	{
		get{ return m_RestSecond; }
		set{ m_RestSecond = value; }
	}
	
	/// <summary>
	/// Copied into the title label once, when the fade-in starts, so later changes only appear
	/// after the window is opened again.
	/// </summary>
	public string titleString
	{
		get{ return m_TitleString; }
		set{ m_TitleString = value; }
	}
	
	/// <summary>
	/// Appended after the remaining-time line whenever the info label is rebuilt; _ResetValue
	/// clears it to empty.
	/// </summary>
	public string infoString
	{
		get{ return m_InfoString; }
		set{ m_InfoString = value; }
	}
	
	
	/// <summary>
	/// Returns the cached component, or searches the scene by OBJECT_NAME; while no such object
	/// exists it returns null and searches again on the next call.
	/// </summary>
	public static MaintenanceManager Instance()
	{
		if( m_Instance == null ) {
			GameObject	obj = GameObject.Find( OBJECT_NAME );
			
			if( obj != null ) {
				m_Instance = obj.GetComponent<MaintenanceManager>();
			}
		}
		
		return m_Instance;
	}
	
	~MaintenanceManager()
	{
	}
	
	/// <summary>
	/// Starting in NONE with empty strings lets OpenMaintenanceWindow accept the first call.
	/// </summary>
	void	Awake()
	{
		_ResetValue();
	}
	
	/// <summary>
	/// Loads the window prefab as a child of the object named fadePanel; GameObject.Find returns
	/// null when fadePanel is missing, and the .transform access then throws.
	/// </summary>
	void	Start()
	{
		Instance();
		
		Transform	parent = GameObject.Find( "fadePanel" ).transform;
		
		m_WindowObj = GameLoader.Instance().AssetLoadObject( "_PERMANENT/UI/prefab/" + UI_RESOURCE_NAME, parent, UI_RESOURCE_NAME );
		
		// The window stays hidden until the fade-in state activates it.
		m_WindowObj.SetActive( false );
	}
	
	void	Update()
	{
		_UpdateState();
	}
	
	/// <summary>
	/// Starts the fade-in only from NONE or CLOSED and returns true; in any other state it leaves
	/// the window as it is and returns false.
	/// </summary>
	public bool OpenMaintenanceWindow()
	{
		bool	bRet = false;
		
		if( m_State == EMaintenanceState.eSTATE_MAINTENANCE_NONE || m_State == EMaintenanceState.eSTATE_MAINTENANCE_CLOSED ) {
			_ChangeState( EMaintenanceState.eSTATE_MAINTENANCE_TEXT_IN );
			
			bRet = true;
		}
		
		return bRet;
	}
	
	/// <summary>
	/// Going back from FINISH to LOOP hides the OK button again and resumes the per-frame time
	/// refresh.
	/// </summary>
	public void RestartMaintenanceWindow()
	{
		if( m_WindowObj != null && m_State == EMaintenanceState.eSTATE_MAINTENANCE_TEXT_FINISH ) {
			_ChangeState( EMaintenanceState.eSTATE_MAINTENANCE_TEXT_LOOP );
		}
	}
	
	
	/// <summary>
	/// Leaving LOOP stops the per-frame time refresh, and FINISH shows the OK button.
	/// </summary>
	public void FinishMaintenanceWindow()
	{
		if( m_WindowObj != null && m_State == EMaintenanceState.eSTATE_MAINTENANCE_TEXT_LOOP ) {
			_ChangeState( EMaintenanceState.eSTATE_MAINTENANCE_TEXT_FINISH );
		}
	}
	
	/// <summary>
	/// Only FINISH can start the fade-out; the OK button tap in that state also calls this method.
	/// </summary>
	public void CloseMaintenanceWindow()
	{
		if( m_WindowObj != null && m_State == EMaintenanceState.eSTATE_MAINTENANCE_TEXT_FINISH ) {
			_ChangeState( EMaintenanceState.eSTATE_MAINTENANCE_TEXT_OUT );
		}
	}
	
	/// <summary>
	/// False during fade-out even though the window is still visible, and false whenever the window
	/// was never loaded.
	/// </summary>
	public bool IsMaintenanceWindowOpen()
	{
		bool	bRet = false;
		
		if( m_WindowObj != null ) {
			if( m_State == EMaintenanceState.eSTATE_MAINTENANCE_TEXT_IN ||
				m_State == EMaintenanceState.eSTATE_MAINTENANCE_TEXT_LOOP ||
				m_State == EMaintenanceState.eSTATE_MAINTENANCE_TEXT_FINISH ) {
				bRet = true;
			}
		}
		
		return bRet;
	}
	
	public bool IsMaintenanceWindowNone()
	{
		return (m_State == EMaintenanceState.eSTATE_MAINTENANCE_NONE);
	}
	
	public bool IsMaintenanceWindowFinish()
	{
		return (m_State == EMaintenanceState.eSTATE_MAINTENANCE_TEXT_FINISH);
	}
	
	public bool IsMaintenanceWindowClosed()
	{
		return (m_State == EMaintenanceState.eSTATE_MAINTENANCE_CLOSED);
	}
	
	/// <summary>
	/// The exit step must run on the old state and the init step on the new one, so the assignment
	/// sits between them. Leaving OUT resets values, which sets m_State to NONE, but the assignment
	/// then overwrites it with CLOSED.
	/// </summary>
	void	_ChangeState( EMaintenanceState state )
	{
		_ExitState();
		
		m_State = state;
		
		_InitState();
	}
	
	void	_InitState()
	{
		m_Time = 0.0f;
		
		switch( m_State ) {
			case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_IN:
				_InitStateMaintenanceTextIn();
				break;
				
			case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_LOOP:
				_InitStateMaintenanceTextLoop();
				break;
				
			case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_FINISH:
				_InitStateMaintenanceTextFinish();
				break;
				
			case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_OUT:
				_InitStateMaintenanceTextOut();
				break;
		}
	}
	
	/// <summary>
	/// A step may change state; m_Time, just zeroed by that change, is then advanced by this
	/// frame's deltaTime.
	/// </summary>
	void	_UpdateState()
	{
		switch( m_State ) {
			case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_IN:
				_UpdateStateMaintenanceTextIn();
				break;
				
			case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_LOOP:
				_UpdateStateMaintenanceTextLoop();
				break;
				
			case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_FINISH:
				_UpdateStateMaintenanceTextFinish();
				break;
				
			case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_OUT:
				_UpdateStateMaintenanceTextOut();
				break;
		}
		
		m_Time += Time.deltaTime;
	}
	
	/// <summary>
	/// Of the exit steps, only the fade-out one does any work.
	/// </summary>
	void	_ExitState()
	{
		switch( m_State ) {
			case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_IN:
				_ExitStateMaintenanceTextIn();
				break;
				
			case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_LOOP:
				_ExitStateMaintenanceTextLoop();
				break;
				
			case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_FINISH:
				_ExitStateMaintenanceTextFinish();
				break;
				
			case EMaintenanceState.eSTATE_MAINTENANCE_TEXT_OUT:
				_ExitStateMaintenanceTextOut();
				break;
		}
	}
	
	void	_InitStateMaintenanceTextIn()
	{
		m_WindowObj.SetActive( true );
		
		UILabel		lblTitle	= m_WindowObj.transform.Find( "title" ).GetComponent<UILabel>();
		
		lblTitle.text = m_TitleString;
		
		GameObject		okBtnObj = m_WindowObj.transform.Find( "ok_btn" ).gameObject;
		
		okBtnObj.SetActive( false );
		
		_UpdateInfoText();
		
		m_WindowObj.GetComponent<ObnerenAnimation>().pauseType = ObnerenAnimation.EPauseType.ePUASE_NONE;
		m_WindowObj.GetComponent<ObnerenAnimation>().SetStopType( ObnerenAnimation.EStopType.eTYPE_NONE );
		
		// The first TweenColorObneren drives the fade-in and the second the fade-out, so the
		// prefab needs at least two of these components in that order.
		TweenColorObneren		tweenColor = m_WindowObj.GetComponents<TweenColorObneren>()[0];
		
		tweenColor.SetTime( 0.0f );
		tweenColor.Play( true );
	}
	
	/// <summary>
	/// Waits until the fade-in tween reaches factor 1, disables it so it stops driving the colour,
	/// then enters LOOP.
	/// </summary>
	void	_UpdateStateMaintenanceTextIn()
	{
		TweenColorObneren		tweenColor = m_WindowObj.GetComponents<TweenColorObneren>()[0];
		
		if( tweenColor.tweenFactor >= 1.0f ) {
			tweenColor.enabled = false;

			_ChangeState( EMaintenanceState.eSTATE_MAINTENANCE_TEXT_LOOP );
		}
	}
	
	void	_ExitStateMaintenanceTextIn()
	{
	}
	
	/// <summary>
	/// This also hides the button again when RestartMaintenanceWindow returns here from FINISH.
	/// </summary>
	void	_InitStateMaintenanceTextLoop()
	{
		GameObject		okBtnObj = m_WindowObj.transform.Find( "ok_btn" ).gameObject;
		
		okBtnObj.SetActive( false );
	}
	
	void	_UpdateStateMaintenanceTextLoop()
	{
		_UpdateInfoText();
	}
	
	void	_ExitStateMaintenanceTextLoop()
	{
	}
	
	void	_InitStateMaintenanceTextFinish()
	{
		GameObject		okBtnObj = m_WindowObj.transform.Find( "ok_btn" ).gameObject;
		
		okBtnObj.SetActive( true );
	}
	
	void	_UpdateStateMaintenanceTextFinish()
	{
		// The tap flag is cleared before closing, so the same tap is not read again the next time
		// FINISH polls the button.
		CommonButton	okBtn = m_WindowObj.transform.Find( "ok_btn" ).GetComponent<CommonButton>();
		
		if( okBtn.isTap ) {
			okBtn.ResetTap();
			
			CloseMaintenanceWindow();
		}
	}
	
	void	_ExitStateMaintenanceTextFinish()
	{
	}
	
	/// <summary>
	/// Re-enables the second tween, because the first one was disabled when the fade-in ended.
	/// </summary>
	void	_InitStateMaintenanceTextOut()
	{
		TweenColorObneren		tweenColor = m_WindowObj.GetComponents<TweenColorObneren>()[1];
		
		tweenColor.enabled = true;
		tweenColor.Play( true );
	}
	
	void	_UpdateStateMaintenanceTextOut()
	{
		TweenColorObneren		tweenColor = m_WindowObj.GetComponents<TweenColorObneren>()[1];
		
		if( tweenColor.tweenFactor >= 1.0f ) {
			_ChangeState( EMaintenanceState.eSTATE_MAINTENANCE_CLOSED );
		}
	}
	
	/// <summary>
	/// Hides the window and clears state, timer, title and info strings, so the next open starts
	/// with empty text unless callers set new strings.
	/// </summary>
	void	_ExitStateMaintenanceTextOut()
	{
		m_WindowObj.SetActive( false );
		
		_ResetValue();
	}

	/// <summary>
	/// Hours come from integer division, and minutes are rounded up by adding one. 5400 seconds
	/// gives 1 hour and 31 minutes. 3599 seconds gives 0 hours and 60 minutes, which the carry
	/// below turns into 01 and 00.
	/// </summary>
	void	_UpdateInfoText()
	{
		if( m_WindowObj != null ) {
			UILabel		lblInfo	= m_WindowObj.transform.Find( "scroll_panel/scroll_grid/text" ).GetComponent<UILabel>();
			string		strRet = string.Empty;
			int			nHour = m_RestSecond / 3600;
			int			nMin = ( m_RestSecond - ( 3600 * nHour ) ) / 60 + 1;
			
            if (nMin >= 60)
            {
                nHour++;
                nMin = 0;
            }

			// Division truncates toward zero, so -30 seconds first gives 0 hours and 1 minute
			// before the minutes are forced to 0.
			if( m_RestSecond < 0 ) {
				nMin = 0;
			}
			
			// Above 24 hours no time line is built, and the label shows only m_InfoString.
			if( nHour > 24 ) {
			}
			else {
				string		RestInfoString = TextData.GetTextByID( TEXT_ID_REST_INFO );
				
				// A lookup result containing five question marks is replaced with a fixed UTF-8
				// string; the hour and minute units below do the same.
				if (RestInfoString.Contains("?????"))
				{
					byte[]	UTF8_bytes = new byte[] {0xE8, 0xBF, 0x98, 0xE5, 0x89, 0xA9};
					
					RestInfoString = System.Text.Encoding.UTF8.GetString(UTF8_bytes);
				}
				
				
				string		RestHour = TextData.GetTextByID( TEXT_ID_REST_HOUR );
				
				if (RestHour.Contains("?????"))
				{
					byte[]	UTF8_bytes = new byte[] {0xE6, 0x97, 0xB6, 0xE9, 0x97, 0xB4};
					
					RestHour = System.Text.Encoding.UTF8.GetString(UTF8_bytes);
				}
				
				
				string		RestMin = TextData.GetTextByID( TEXT_ID_REST_MIN );
				
				if (RestMin.Contains("?????"))
				{
					byte[]	UTF8_bytes = new byte[] {0xE5, 0x88, 0x86};
					
					RestMin = System.Text.Encoding.UTF8.GetString(UTF8_bytes);
				}
				
				
				// Both numbers are padded to two digits; the bracketed hex tags switch the label
				// colour for the time and back, and two line breaks separate the time from the
				// info text.
				strRet = string.Empty + RestInfoString + " [ff047d]" + nHour.ToString( "D2" ) + RestHour + nMin.ToString( "D2" ) + RestMin + "[362e2b]\n\n";
			}
			
			lblInfo.text = strRet + m_InfoString;
		}
	}
	
    /// <summary>
    /// Writes a minutes-only line with a bare 0, with no hours and no padding. In LOOP the next
    /// frame's _UpdateInfoText overwrites it, so it stays only in states that do not refresh the
    /// text, such as FINISH.
    /// </summary>
    public void SetRestTimeZero()
    {
        if (m_WindowObj != null)
        {
            UILabel lblInfo = m_WindowObj.transform.Find("scroll_panel/scroll_grid/text").GetComponent<UILabel>();
            string strRet = string.Empty;
            int nMin = 0;

            string RestInfoString = TextData.GetTextByID(TEXT_ID_REST_INFO);

            if (RestInfoString.Contains("?????"))
            {
                byte[] UTF8_bytes = new byte[] { 0xE8, 0xBF, 0x98, 0xE5, 0x89, 0xA9 };

                RestInfoString = System.Text.Encoding.UTF8.GetString(UTF8_bytes);
            }

            string RestMin = TextData.GetTextByID(TEXT_ID_REST_MIN);

            if (RestMin.Contains("?????"))
            {
                byte[] UTF8_bytes = new byte[] { 0xE5, 0x88, 0x86 };

                RestMin = System.Text.Encoding.UTF8.GetString(UTF8_bytes);
            }

            strRet = string.Empty + RestInfoString + " [ff047d]" + nMin + RestMin + "[362e2b]\n\n";

            lblInfo.text = strRet + m_InfoString;
        }
    }

	/// <summary>
	/// m_WindowObj and m_RestSecond are left alone, so the loaded window and the last remaining
	/// time survive a reset.
	/// </summary>
	void	_ResetValue()
	{
		m_State = EMaintenanceState.eSTATE_MAINTENANCE_NONE;
		m_Time = 0.0f;
		
		m_TitleString = string.Empty;
		m_InfoString = string.Empty;
	}
}
