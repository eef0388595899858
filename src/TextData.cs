/*
 * Maps integer IDs to display strings read from a tab-separated text resource, loaded once on the
 * first lookup; an unknown ID gives an empty string.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextData
{
	private const string		RESOURCE_NAME		= "TextData";
	
	private static Dictionary<int, string>		m_Table	= null;
	
	public static string GetTextByID( int id )
	{
		if( m_Table == null ) {
			_Load();
		}
		
		string	text;
		
		if( !m_Table.TryGetValue( id, out text ) ) {
			text = string.Empty;
		}
		
		return text;
	}
	
	static void	_Load()
	{
		m_Table = new Dictionary<int, string>();
		
		foreach( string line in Resources.Load<TextAsset>( RESOURCE_NAME ).text.Split( '\n' ) ) {
			string[]	cols = line.TrimEnd( '\r' ).Split( '\t' );
			
			// Lines without exactly one tab, such as a trailing empty line, are skipped; a
			// repeated ID keeps the later text.
			if( cols.Length == 2 ) {
				m_Table[int.Parse( cols[0] )] = cols[1];
			}
		}
	}
}
