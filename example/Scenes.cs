// The scene objects and the prefab that the game's scripts look up, built in code as the engine would load them.
using UnityEngine;

public static class Scenes
{
	public const string MAINTENANCE_PREFAB = "_PERMANENT/UI/prefab/maintenance_text";

	// The dialog's prefab, "fadePanel" and "maintenance_dialog" with its MaintenanceManager.
	public static MaintenanceManager BuildMaintenance()
	{
		GameObject window = new GameObject( "maintenance_text" );
		window.AddComponent<ObnerenAnimation>();
		_AddTween( window, new Color( 1.0f, 1.0f, 1.0f, 0.0f ), new Color( 1.0f, 1.0f, 1.0f, 1.0f ) );
		_AddTween( window, new Color( 1.0f, 1.0f, 1.0f, 1.0f ), new Color( 1.0f, 1.0f, 1.0f, 0.0f ) );
		_AddChild( window, "title" ).AddComponent<UILabel>();
		_AddChild( window, "ok_btn" ).AddComponent<CommonButton>();
		_AddChild( _AddChild( _AddChild( window, "scroll_panel" ), "scroll_grid" ), "text" ).AddComponent<UILabel>();
		Engine.AddAsset( MAINTENANCE_PREFAB, window );

		new GameObject( "fadePanel" );
		return new GameObject( "maintenance_dialog" ).AddComponent<MaintenanceManager>();
	}

	// The object that the Android side sends its answers to, and the title.
	public static GameObject BuildPlatforms()
	{
		new GameObject( "title_manager" ).AddComponent<TitleManager>();
		GameObject sdk = new GameObject( "PlatformsUnity" );
		sdk.AddComponent<PlatformsUnity>();
		return sdk;
	}

	static void _AddTween( GameObject obj, Color from, Color to )
	{
		TweenColorObneren tween = obj.AddComponent<TweenColorObneren>();
		tween.from = from;
		tween.to = to;
		tween.duration = 0.5f;
		tween.enabled = false;
	}

	static GameObject _AddChild( GameObject parent, string name )
	{
		GameObject child = new GameObject( name );
		child.transform.parent = parent.transform;
		return child;
	}
}
