/*
 * Checks the platform helpers and the Android bridge: packed data, DES signatures, random codes,
 * timestamps, the answers the bridge handles, payment state, JSON reading and which calls reach
 * the device. The constructor resets the static scene and builds the bridge and title objects for
 * each test, and Decrypt and Unpack undo signing and packing so results compare as plain strings.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;
using Xunit;

public class PlatformsTests
{
	GameObject m_Sdk;
	PlatformsUnity m_Platforms;

	public PlatformsTests()
	{
		Engine.Reset();
		m_Sdk = Scenes.BuildPlatforms();
		m_Platforms = PlatformsUnity.Instance;
	}

	static string Decrypt( string base64 )
	{
		// DES.Create defaults to CBC and PKCS7, matching MYDES, so only the key, used again as the
		// IV, needs passing.
		using( DES des = DES.Create() ) {
			byte[] key = Encoding.UTF8.GetBytes( PlatformsUlti.DESKey );
			byte[] bytes = Convert.FromBase64String( base64 );
			return Encoding.UTF8.GetString( des.CreateDecryptor( key, key ).TransformFinalBlock( bytes, 0, bytes.Length ) );
		}
	}

	/// <summary>
	/// Packed data is Base64 of UTF-8 JSON.
	/// </summary>
	static string Unpack( string data ) { return Encoding.UTF8.GetString( Convert.FromBase64String( data ) ); }

	[Fact]
	public void ToTransDataPacksItsArgumentsAsJson()
	{
		Assert.Equal( "[\"coin\",25,true]", Unpack( PlatformsUlti.ToTransData( "coin", 25, true ) ) );
	}

	[Fact]
	public void SignaturesDecryptToTheirStrings()
	{
		// Each signature decrypts to its fields joined by bars; DESSgin puts two fixed fields in
		// front of the time.
		Assert.Equal( "COINSAGA|YYH|202601010000", Decrypt( PlatformsUlti.DESSgin( "202601010000" ) ) );
		Assert.Equal( "ann|42|YYH|202601010000", Decrypt( PlatformsUlti.DESSginRegister( "ann", "42", "YYH", "202601010000" ) ) );
	}

	[Fact]
	public void Str4RandomGivesFourLettersOrDigits()
	{
		Assert.Matches( "^[A-Za-z0-9]{4}$", PlatformsUlti.Str4Random() );
	}

	[Fact]
	public void CurrentTimeIsNow()
	{
		// The format has minute precision, and two minutes of tolerance covers a minute boundary
		// passing between the call and the check.
		DateTime time = DateTime.ParseExact( PlatformsUlti.CurrentTime(), "yyyyMMddHHmm", null );
		Assert.True( Math.Abs( ( DateTime.Now - time ).TotalMinutes ) < 2 );
	}

	[Fact]
	public void LoginAnswerStartsTheTitlesLogin()
	{
		// The answer is dash-separated name and value pairs.
		m_Sdk.SendMessage( "onLoginSuccess", "userName-ann-userId-42-ticket-T0K3N" );
		Assert.True( m_Platforms.loginDidSuccessful );
		string[] request = JsonSerializer.Deserialize<string[]>( Unpack( TitleManager.Instance().loginData ) );
		// The request holds user name, user ID, ticket, time and signature, and the signature is
		// checked against the request's own time.
		Assert.Equal( new[]{ "ann", "42", "T0K3N" }, request[..3] );
		Assert.Equal( "ann|42|YYH|" + request[3], Decrypt( request[4] ) );

		m_Sdk.SendMessage( "onLoginCancel", "cancelled" );
		Assert.False( m_Platforms.loginDidSuccessful );
		// A cancel clears the success flag and keeps its message.
		Assert.Equal( "cancelled", m_Platforms.loginMsg );

		m_Sdk.SendMessage( "onLogoutSuccess", "logged out" );
		Assert.True( m_Platforms.logoutDidSuccessful );
		// Login and logout messages are kept separately.
		Assert.Equal( ( "cancelled", "logged out" ), ( m_Platforms.loginMsg, m_Platforms.logoutMsg ) );
	}

	[Fact]
	public void PaymentStateEndsOnlyOnAnAnswer()
	{
		m_Platforms.ResetPaymentStateCode();
		Assert.False( m_Platforms.IsPaymentStateCode() );
		m_Sdk.SendMessage( "onPaymentSuccess", "paid" );
		// A success answer gives code "0" and a failure gives "-1".
		Assert.True( m_Platforms.IsPaymentStateCode() && m_Platforms.paymentStateCode == "0" );
		m_Platforms.ResetPaymentStateCode();
		m_Sdk.SendMessage( "onPaymentFail", "failed" );
		Assert.True( m_Platforms.IsPaymentStateCode() && m_Platforms.paymentStateCode == "-1" );
		m_Platforms.ResetPaymentStateCode();
		Application.isEditor = true;
		// In the editor the payment reports as ended even straight after a reset.
		Assert.True( m_Platforms.IsPaymentStateCode() );
	}

	[Fact]
	public void JsonToClassesReadsPlayerStats()
	{
		PlayerStat[] players = PlatformsUnity.JsonToClasses<PlayerStat>( "[{\"openid\":\"A1\"},{\"openid\":\"B2\",\"pf\":\"wx\"}]" );
		Assert.Equal( new[]{ "A1", "B2" }, Array.ConvertAll( players, p => p.openid ) );
		// The first entry has no pf, so missing fields are accepted.
		Assert.Equal( "wx", players[1].pf );
	}

	[Fact]
	public void AndroidCallsOnlyOnAndroid()
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut( output );
		try {
			// On LinuxPlayer this prints nothing; only the calls after the switch to Android
			// appear below.
			m_Platforms.CheckOut( "o1", 2, "gems", 600 );
			Application.platform = RuntimePlatform.Android;
			m_Platforms.CheckOut( "o1", 2, "gems", 600 );
			m_Sdk.SendMessage( "SendJavaGetUserInfoMsg" );
		}
		finally {
			Console.SetOut( console );
		}
		// Each line is the Android object's print of Call's arguments joined by commas; the empty
		// first argument prints as nothing.
		Assert.Equal( "Android: com.unity3d.player.UnityPlayer.currentActivity.onSendPay(, 3, 1, o1, 600, 3)\n"
			+ "Android: com.unity3d.player.UnityPlayer.currentActivity.onGetUserInfo()\n", output.ToString() );
	}

	[Fact]
	public void GameExitQuits()
	{
		bool quit = false;
		// Subscribed before the message, because Quit only raises this event.
		Application.quitting += () => quit = true;
		m_Sdk.SendMessage( "onTyGameExit", "bye" );
		Assert.True( quit );
	}
}
