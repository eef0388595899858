/*
 * Latches a tap from an OnClick message in isTap until ResetTap clears it.
 */
using UnityEngine;

public class CommonButton : MonoBehaviour
{
	private bool		m_IsTap;
	
	public bool isTap
	{
		get{ return m_IsTap; }
	}
	
	void	OnClick()
	{
		m_IsTap = true;
	}
	
	public void ResetTap()
	{
		m_IsTap = false;
	}
}
