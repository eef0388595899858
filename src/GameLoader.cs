/*
 * A lazily created singleton that instantiates a Resources asset by path, puts the copy under the
 * given parent and renames it.
 */
using UnityEngine;

public class GameLoader
{
	private static GameLoader		m_Instance	= null;
	
	public static GameLoader Instance()
	{
		if( m_Instance == null ) {
			m_Instance = new GameLoader();
		}
		
		return m_Instance;
	}
	
	public GameObject AssetLoadObject( string path, Transform parent, string name )
	{
		GameObject	obj = (GameObject)Object.Instantiate( Resources.Load( path ) );
		
		obj.transform.parent = parent;
		obj.name = name;
		
		return obj;
	}
}
