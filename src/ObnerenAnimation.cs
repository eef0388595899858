/*
 * Holds a pause type that can be read and set, and a stop type that can only be set; each enum has
 * one member.
 */
using UnityEngine;

public class ObnerenAnimation : MonoBehaviour
{
	public enum EPauseType
	{
		ePUASE_NONE,
	}
	
	public enum EStopType
	{
		eTYPE_NONE,
	}
	
	private EPauseType		m_PauseType;
	private EStopType		m_StopType;
	
	public EPauseType pauseType
	{
		get{ return m_PauseType; }
		set{ m_PauseType = value; }
	}
	
	public void SetStopType( EStopType type )
	{
		m_StopType = type;
	}
}
