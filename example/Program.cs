// The start: plays the engine's part (frames, input, the Android side's messages) and prints what comes back.
using System;
using UnityEngine;

// Each section prints what the game's scripts report while the program stands in for frames, taps
// and device answers.
Console.WriteLine( "== Maintenance dialog" );
MaintenanceManager maintenance = Scenes.BuildMaintenance();
// A zero-length frame runs each new behaviour's Start; only after it is the window expected as a
// child of fadePanel.
Engine.Frame( 0.0f );
Transform window = GameObject.Find( "fadePanel" ).transform.Find( "maintenance_text" );
// The tests expect the window to be inactive until it is opened.
Console.WriteLine( "loaded, window active: " + window.gameObject.activeInHierarchy );
maintenance.titleString = "Server maintenance";
maintenance.infoString = "We are updating the servers.";
maintenance.restSecond = 3700;
// Concatenation runs left to right, so the first call opens the window and the second runs while
// it is already open.
Console.WriteLine( "open: " + maintenance.OpenMaintenanceWindow() + ", again while open: " + maintenance.OpenMaintenanceWindow() );
// null never equals a built line, so frame 1 always prints.
string shown = null;
for( int frame = 1; frame <= 12; frame++ ) {
	// Frames 5, 6 and 7 each take 60 s off, so 3700 becomes 3520 before frame 8 zeroes it.
	if( frame >= 5 && frame <= 7 ) {
		maintenance.restSecond -= 60;
	}
	if( frame == 8 ) {
		// By frame 8 seven 0.25 s frames have passed, past the 0.5 s fade-in; the tests show
		// Finish is refused before the fade-in ends.
		maintenance.SetRestTimeZero();
		maintenance.FinishMaintenanceWindow();
	}
	if( frame == 9 ) {
		// The message reaches CommonButton.OnClick; the dialog starts closing on a following
		// frame.
		window.Find( "ok_btn" ).gameObject.SendMessage( "OnClick" );
		Console.WriteLine( "OK tapped" );
	}
	Engine.Frame( 0.25f );
	UILabel text = window.Find( "scroll_panel/scroll_grid/text" ).GetComponent<UILabel>();
	string now = "alpha " + text.color.a + ", open " + maintenance.IsMaintenanceWindowOpen() + ", finish " + maintenance.IsMaintenanceWindowFinish()
		+ ", closed " + maintenance.IsMaintenanceWindowClosed() + ", ok shown " + window.Find( "ok_btn" ).gameObject.activeInHierarchy
		+ " | title \"" + window.Find( "title" ).GetComponent<UILabel>().text + "\" | text \"" + text.text.Replace( "\n", "\\n" ) + "\"";
	// Only lines that differ from the previous frame's are printed.
	if( now != shown ) {
		Console.WriteLine( "frame " + frame + ": " + now );
	}
	shown = now;
}
// After closing, the tests expect an empty title and info and a window that opens again.
Console.WriteLine( "window active: " + window.gameObject.activeInHierarchy + ", title \"" + maintenance.titleString
	+ "\", info \"" + maintenance.infoString + "\", opens again: " + maintenance.OpenMaintenanceWindow() );

Console.WriteLine( "== Platform helpers" );
string time = PlatformsUlti.CurrentTime();
Console.WriteLine( "CurrentTime: " + time );
Console.WriteLine( "ToTransData(\"coin\", 25, true): " + PlatformsUlti.ToTransData( "coin", 25, true ) );
Console.WriteLine( "Str4Random: " + PlatformsUlti.Str4Random() + " " + PlatformsUlti.Str4Random() );
// Both signatures reuse the one timestamp taken above.
Console.WriteLine( "DESSgin: " + PlatformsUlti.DESSgin( time ) );
Console.WriteLine( "DESSginRegister: " + PlatformsUlti.DESSginRegister( "player01", "10001", PlatformsUlti.PlatformName, time ) );

Console.WriteLine( "== SDK bridge (Android)" );
// Set before the bridge is built; on other platforms the bridge makes no device calls, as the
// tests show.
Application.platform = RuntimePlatform.Android;
GameObject sdk = Scenes.BuildPlatforms();
PlatformsUnity platforms = PlatformsUnity.Instance;
Engine.Frame( 0.0f );
platforms.DownjoyInitSDK();
platforms.SendJavaLoginMsg();
// The answer is dash-separated name and value pairs; a successful login also makes TitleManager
// build the request printed below.
sdk.SendMessage( "onLoginSuccess", "userName-player01-userId-10001-ticket-T0K3N" );
Console.WriteLine( "login: " + platforms.loginDidSuccessful + ", userName " + platforms.userName + ", loginSid " + platforms.loginSid + ", ticketId " + platforms.ticketId );
Console.WriteLine( "login request: " + TitleManager.Instance().loginData );
// After a reset the payment counts as unfinished until an answer arrives, so the first print gives
// false and the one after the cancel gives true.
platforms.ResetPaymentStateCode();
platforms.CheckOut( "order-0001", 2, "Gem pack", 600 );
Console.WriteLine( "payment ended: " + platforms.IsPaymentStateCode() + " (" + platforms.paymentStateCode + ")" );
sdk.SendMessage( "onPaymentCancel", "cancelled by user" );
Console.WriteLine( "payment ended: " + platforms.IsPaymentStateCode() + " (" + platforms.paymentStateCode + ")" );
sdk.SendMessage( "SendJavaLogoutMsg" );
sdk.SendMessage( "onLogoutSuccess", "logged out" );
Console.WriteLine( "logout: " + platforms.logoutDidSuccessful + " (" + platforms.logoutMsg + ")" );
PlayerStat[] players = PlatformsUnity.JsonToClasses<PlayerStat>( "[{\"openid\":\"A1\",\"pf\":\"qq\"},{\"openid\":\"B2\",\"pf\":\"wx\"}]" );
foreach( PlayerStat player in players ) {
	Console.WriteLine( "player: openid " + player.openid + ", pf " + player.pf );
}
// Subscribed first, because Quit here only raises this event.
Application.quitting += () => Console.WriteLine( "Application.Quit(): the run ends" );
// The tests expect this answer to end in Application.Quit.
sdk.SendMessage( "onTyGameExit", "exit" );
