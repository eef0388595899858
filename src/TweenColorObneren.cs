/*
 * Fades every UILabel on this object and below from one colour to another over duration seconds,
 * advanced by Update, and disables itself when finished.
 */
using UnityEngine;

public class TweenColorObneren : MonoBehaviour
{
	public Color		from		= new Color( 1.0f, 1.0f, 1.0f, 1.0f );
	public Color		to			= new Color( 1.0f, 1.0f, 1.0f, 1.0f );
	public float		duration	= 1.0f;
	
	private float		m_Time;
	
	public float tweenFactor
	{
		// With the example's 0.5 s duration, two 0.25 s frames give factors 0.5 and then 1.
		get{ return System.Math.Clamp( m_Time / duration, 0.0f, 1.0f ); }
	}
	
	void	Update()
	{
		SetTime( m_Time + Time.deltaTime );
		
		if( tweenFactor >= 1.0f ) {
			enabled = false;
		}
	}
	
	public void SetTime( float time )
	{
		m_Time = time;
		
		Color	color = Color.Lerp( from, to, tweenFactor );
		
		foreach( UILabel label in GetComponentsInChildren<UILabel>() ) {
			label.color = color;
		}
	}
	
	public void Play( bool forward )
	{
		enabled = true;
		
		SetTime( 0.0f );
	}
}
