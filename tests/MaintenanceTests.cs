/*
 * Drives the maintenance dialog frame by frame and checks its states, fade alpha and text. The
 * constructor gives each test a fresh scene: it resets the engine's statics, builds the dialog,
 * runs a zero frame so Start runs, and then finds the window under fadePanel.
 */
using UnityEngine;
using Xunit;

// The engine stand-in keeps its scene in statics: one test at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

public class MaintenanceTests
{
	MaintenanceManager m_Dialog;
	Transform m_Window;

	public MaintenanceTests()
	{
		// Without this, objects from an earlier test stay in the static scene and Find could
		// return those first.
		Engine.Reset();
		m_Dialog = Scenes.BuildMaintenance();
		Engine.Frame( 0.0f );
		m_Window = GameObject.Find( "fadePanel" ).transform.Find( "maintenance_text" );
		m_Dialog.titleString = "Title";
		m_Dialog.infoString = "Info";
	}

	UILabel Text() { return m_Window.Find( "scroll_panel/scroll_grid/text" ).GetComponent<UILabel>(); }

	GameObject OkButton() { return m_Window.Find( "ok_btn" ).gameObject; }

	void Frames( int count )
	{
		for( int i = 0; i < count; i++ ) {
			// Each frame advances 0.25 s; the tests wait three frames for a 0.5 s fade.
			Engine.Frame( 0.25f );
		}
	}

	[Fact]
	public void DialogRunsFromOpenToClosed()
	{
		Assert.False( m_Window.gameObject.activeInHierarchy );
		m_Dialog.restSecond = 90;
		Assert.True( m_Dialog.OpenMaintenanceWindow() );
		Assert.Equal( "Title", m_Window.Find( "title" ).GetComponent<UILabel>().text );
		Assert.Equal( 0.0f, Text().color.a );
		Frames( 3 );
		Assert.Equal( 1.0f, Text().color.a );
		m_Dialog.restSecond = 30;
		Frames( 1 );
		// 30 seconds left shows as one minute, and the label changes only after a frame has run.
		Assert.Equal( "Time remaining: [ff047d]00h01min[362e2b]\n\nInfo", Text().text );
		Assert.False( OkButton().activeInHierarchy );

		m_Dialog.FinishMaintenanceWindow();
		Assert.True( m_Dialog.IsMaintenanceWindowFinish() && OkButton().activeInHierarchy );
		OkButton().SendMessage( "OnClick" );
		Frames( 1 );
		Assert.False( m_Dialog.IsMaintenanceWindowOpen() );
		Frames( 3 );
		Assert.Equal( 0.0f, Text().color.a );
		Assert.True( m_Dialog.IsMaintenanceWindowClosed() );
		Assert.False( m_Window.gameObject.activeInHierarchy );
		// Closing clears title and info.
		Assert.Equal( "", m_Dialog.titleString + m_Dialog.infoString );
		Assert.True( m_Dialog.OpenMaintenanceWindow() );
		Frames( 3 );
		Assert.Equal( 1.0f, Text().color.a );
	}

	[Theory]
	[InlineData( 61, "00h02min" )]
	[InlineData( 3599, "01h00min" )]
	[InlineData( -5, "00h00min" )]
	[InlineData( 25 * 3600, null )]
	public void RemainingTimeLine( int restSecond, string time )
	{
		m_Dialog.restSecond = restSecond;
		m_Dialog.OpenMaintenanceWindow();
		// 61 s shows 00h02min and 3599 s shows 01h00min, so part minutes round up; -5 s shows
		// zero; at 25 hours only the info is shown.
		Assert.Equal( time == null ? "Info" : "Time remaining: [ff047d]" + time + "[362e2b]\n\nInfo", Text().text );
	}

	[Fact]
	public void SetRestTimeZeroShowsNoMinutesLeft()
	{
		m_Dialog.restSecond = 3700;
		m_Dialog.OpenMaintenanceWindow();
		m_Dialog.SetRestTimeZero();
		// After zeroing, the line drops the hours part.
		Assert.Equal( "Time remaining: [ff047d]0min[362e2b]\n\nInfo", Text().text );
	}

	[Fact]
	public void StatesRefuseWhatTheyDoNotAllow()
	{
		Assert.True( m_Dialog.IsMaintenanceWindowNone() );
		m_Dialog.OpenMaintenanceWindow();
		m_Dialog.FinishMaintenanceWindow();
		// Finish is refused while the fade-in is still running.
		Assert.False( m_Dialog.IsMaintenanceWindowFinish() );
		Frames( 3 );
		m_Dialog.FinishMaintenanceWindow();
		// A finished window cannot be opened again; Restart returns it to open and hides OK.
		Assert.False( m_Dialog.OpenMaintenanceWindow() );
		m_Dialog.RestartMaintenanceWindow();
		Assert.False( m_Dialog.IsMaintenanceWindowFinish() || OkButton().activeInHierarchy );
		Assert.True( m_Dialog.IsMaintenanceWindowOpen() );
	}
}
