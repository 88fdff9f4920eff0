/*
 * Plays a scripted ending conversation as a numbered sequence of steps, using one script when the
 * saved LoopCount is 0 and a different one otherwise. Each CtrlFlow call runs the case for the
 * current flowStep, increments it, and starts ctrlFlowCorutine, which runs delayed follow-up work
 * keyed on the already-incremented step. setTextData keeps its own textStep counter and advances
 * it only on steps that show a line, so the two counters differ. During the brain-word sequence,
 * tween finish callbacks (EndBrainFlush, then NextCtrlFlow) feed back into CtrlFlow. The last step
 * saves the new debt and loop count, then loads the Top scene after a fade.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// EmdingマネージャSC.
/// Emding画面を管理する
/// </summary>
public class EmdingScene : MonoBehaviour
{
	#region フィールド
	/// <summary>
	/// Set in the inspector; endExec writes it to the saved user Debt, cast to ulong, when the
	/// sequence ends.
	/// </summary>
	[SerializeField]
	private int newDebt;//次回の借金
	[SerializeField]
	private GameObject	bgObj;//背景オブジェクト
	[SerializeField]
	private GameObject	redFlushObj;//真っ赤にするオブジェクト
	[SerializeField]
	private GameObject	bossObj;//KING屋久佐
	/// <summary>
	/// Cached in Awake from the boss object's child named Face; bossDispCtrl changes its sprite
	/// name.
	/// </summary>
	private UISprite	bossFaceUIS;//UIイメージ
	/// <summary>
	/// Cached in Awake from the child named HandR; bossDispCtrl also shows or hides its game
	/// object.
	/// </summary>
	private UISprite	bossHandUIS;//UIイメージ
	[SerializeField]
	private GameObject	serifuObj;//オブジェクト
	private UILabel		serifuUIL;
	/// <summary>
	/// Hidden on the steps that vibrate or shake, then shown again by ctrlFlowCorutine after a
	/// delay.
	/// </summary>
	private GameObject	serifuBtn;//Btnオブジェクト
	/// <summary>
	/// Its TweenAlpha is reused three ways: a fade timed to the typing in settingBrainWords, 0.1 s
	/// flashes driven by EndBrainFlush, and a 1 s reverse whose finish calls NextCtrlFlow.
	/// </summary>
	[SerializeField]
	private GameObject	brainWordsBgObj;//オブジェクト
	[SerializeField]
	private GameObject	brainWordsLabelObj;
	/// <summary>
	/// Starts at 1, so the first EndBrainFlush call is odd and plays the tween forward.
	/// </summary>
	private int			brainFlushCount = 1;//点滅処理用カウンター
	/// <summary>
	/// Read only by bossDispCtrl; CtrlFlow and ctrlFlowCorutine set both ids just before each
	/// bossDispCtrl call.
	/// </summary>
	private int 		bossFaceID;//顔番号
	private int 		bossHandID;//腕番号
	/// <summary>
	/// Starts at 0; EndRedFlush acts only while it is between 0 and 4.
	/// </summary>
	private int			redFlushCount;//点滅数
	#endregion

	#region フロー制御

	#region フロー制御変数
	/// <summary>
	/// Selects the next CtrlFlow case. It is incremented after each case runs, so ctrlFlowCorutine
	/// sees the following step's number.
	/// </summary>
	private int			flowStep = 0;//フロー変数
	/// <summary>
	/// Selects the next line setTextData shows. It is only advanced by setTextData, so it stays
	/// behind flowStep.
	/// </summary>
	private int 		textStep = 0;//テキスト変数
	#endregion

	#region Awake,Start系の宣言
	/// <summary>
	/// 起動時処理.
	/// </summary>
	private void Awake()
	{
		// FindChild returns null for a missing child, so GetComponent here would throw; the boss
		// object needs children named Face and HandR.
		bossFaceUIS = bossObj.transform.FindChild( "Face" ).GetComponent<UISprite>();
		bossHandUIS	= bossObj.transform.FindChild( "HandR" ).GetComponent<UISprite>();

		// The dialogue object needs children named LabelSerifu and BtnTap for these lookups.
		serifuUIL = serifuObj.transform.FindChild( "LabelSerifu" ).GetComponent<UILabel>();
		serifuBtn = serifuObj.transform.FindChild( "BtnTap" ).gameObject;

		//フェードイン処理
		MyEffect.FadeInNGUI( 1.0f, 0.0f, 99999 );
	}
	/// <summary>
	/// 実行時処理
	/// </summary>
	private void Start()
	{
		// 音声データの登録
		MyAudioManager.IS.SetData( "BGM_op"			, MyAudioType.Bgm, true, true, AppManager.IS.BGMVolume );
		// Each clip is registered here before any Play call refers to it by name.
		MyAudioManager.IS.SetData( "BGM_ed"			, MyAudioType.Bgm, true, true, AppManager.IS.BGMVolume );
		// BGM_youki uses a fixed 0.7 volume instead of the app's BGM volume setting.
		MyAudioManager.IS.SetData( "BGM_youki"		, MyAudioType.Bgm, true, true, 0.7f );
		MyAudioManager.IS.SetData( "BGM_account"	, MyAudioType.Bgm, true, true, AppManager.IS.BGMVolume );
		MyAudioManager.IS.SetData( "SE_button"		, MyAudioType.SE,  false,true, 1  );
		MyAudioManager.IS.SetData( "SE_stop"		, MyAudioType.SE,  false,true, 1  );
		MyAudioManager.IS.SetData( "SE_stop2"		, MyAudioType.SE,  false,true, 1  );

		
		// Opening music runs from the first step until a later step stops or replaces it.
		MyAudioManager.IS.Play( "BGM_op" );
		// Brain-word text and tween timing are set before CtrlFlow reaches the step that activates
		// the brain-word background.
		settingBrainWords();

		// Runs step 0 directly; every later step comes from another CtrlFlow or NextCtrlFlow call.
		CtrlFlow();
	}
	/// <summary>
	/// KING屋久佐状態監視制御
	/// </summary>
	private void bossDispCtrl(string dispState="" , float fadeTime = 1.0f )
	{
		//立ち絵変更
		if( !MyMethod.IsEmpty( bossFaceID ) )
		{
			// The sprite name is the prefix plus the id: face id 3 gives boss2_face3. If IsEmpty
			// reports the id as empty, the face keeps its previous sprite.
			bossFaceUIS.spriteName = "boss2_face" + bossFaceID;
		}
		// Unlike the face, an empty hand id hides the hand object, so the hand from an earlier
		// step is not left showing.
		if( !MyMethod.IsEmpty( bossHandID ) )
		{
			bossHandUIS.spriteName = "boss2_hand" + bossHandID;
			bossHandUIS.gameObject.SetActive( true );
		}
		else
		{
			bossHandUIS.gameObject.SetActive( false );
		}
		
		//汎用表示処理制御
		switch( dispState )
		{
		// An empty or unrecognised dispState only updates the sprites and leaves the boss
		// visibility unchanged.
		case "Show":
			bossObj.SetActive( true );
			break;
		case "Hide":
			bossObj.SetActive( false );
			break;
			
		case "FadeIn":
			// The object is deactivated while its alpha is zeroed and the tween is prepared, then
			// reactivated. It therefore starts from alpha 0 rather than from its old alpha.
			bossObj.SetActive( false );
			bossObj.GetComponent<UISprite>().color = new Color( 1,1,1,0 );
			bossObj.GetComponent<TweenAlpha>().duration = fadeTime;
			bossObj.GetComponent<TweenAlpha>().PlayForward();
			bossObj.SetActive( true );
			break;
		case "FadeOut":
			// Full alpha is forced first so the reverse tween starts from visible. The object
			// stays active afterwards.
			bossObj.SetActive( true );
			bossObj.GetComponent<UISprite>().color = new Color( 1,1,1,1 );
			bossObj.GetComponent<TweenAlpha>().duration = fadeTime;
			bossObj.GetComponent<TweenAlpha>().PlayReverse();
			break;
		}
	}
	#endregion

	#endregion

	#region 点滅処理再生

	/// <summary>
	/// フロー制御メソッド　コールバック
	/// </summary>
	public void NextCtrlFlow()
	{
		// ctrlFlowCorutine registers this as a tween finish callback and removes it from the
		// TypewriterEffect finish list. Each call advances the flow by one step.
		CtrlFlow();
	}
	/// <summary>
	/// 脳内文言点滅処理
	/// </summary>
	public void EndBrainFlush()
	{
		// Each finish of the 0.1 s background tween calls this. Counts 1, 3 and 5 play forward and
		// 2, 4 and 6 play reverse, so six plays follow the reverse started in ctrlFlowCorutine.
		// The call at count 7 runs CtrlFlow, whose next step removes this handler.
		if( brainFlushCount <= 6 )
		{
			if( brainFlushCount % 2 == 0 )
			{
				brainWordsBgObj.GetComponent<TweenAlpha>().PlayReverse();
				
			}
			else
			{
				brainWordsBgObj.GetComponent<TweenAlpha>().PlayForward();
			}
			brainFlushCount++;
		}
		else
		{
			CtrlFlow();
		}
	}
	/// <summary>
	/// 赤点滅処理
	/// </summary>
	public void EndRedFlush()
	{
		// Counts 0, 2 and 4 play reverse and 1 and 3 play forward, five plays in all. From count 5
		// on, a call does nothing; unlike EndBrainFlush, this never advances the flow.
		if( redFlushCount <= 4 )
		{
			if( redFlushCount % 2 == 0 )
			{
				redFlushObj.GetComponent<TweenAlpha>().PlayReverse();
			}
			else
			{
				redFlushObj.GetComponent<TweenAlpha>().PlayForward();
			}
			redFlushCount++;
		}
	}

	#endregion

	#region フロー制御
	/// <summary>
	/// フロー制御
	/// </summary>
	public void CtrlFlow()
	{
		// LoopCount 0 selects the first-time script and any other value the repeat script. The
		// repeat script inserts a step at 4, so its brain-word, vibrate and shake steps (5-7, 12,
		// 14) are one higher than the first-time ones (4-6, 11, 13).
		if( AppDataManager.IS.User.LoopCount == 0 )//1周目
		{
			#region フロー制御switch
			switch( flowStep )
			{
			// Most steps end by re-enabling all buttons. Steps 1, 4 and 5 do not; the shown code
			// advances past step 5 only through EndBrainFlush.
			case 0:
				setTextData();
				serifuObj.SetActive( true );
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			// The dialogue box is hidden while the boss fades in over 0.5 s. No line is set here,
			// so textStep stays at 1.
			case 1:
				MyAudioManager.IS.Play( "SE_button" );
				serifuObj.SetActive( false );
				bossFaceID = 3; bossHandID = 2;
				bossDispCtrl("FadeIn" , 0.5f);
				break;
			case 2:
				setTextData();
				serifuObj.SetActive( true );
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 3:
				MyAudioManager.IS.Play( "SE_button" );
				setTextData();
				serifuObj.SetActive( true );
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			// Switches to the ending music and shows the brain-word background; ctrlFlowCorutine
			// reveals the label 3.5 s later.
			case 4:
				MyAudioManager.IS.Stop( MyAudioType.Bgm );
				MyAudioManager.IS.Play( "BGM_ed" );
				brainWordsBgObj.SetActive( true );
				break;
			// Shortens the background tween to 0.1 s and replaces its finish list with
			// EndBrainFlush alone. Flashing starts when ctrlFlowCorutine reverses the tween 3 s
			// later.
			case 5:
				serifuObj.SetActive( false );
				brainWordsBgObj.GetComponent<TweenAlpha>().duration = 0.1f;
				EventDelegate.Set( brainWordsBgObj.GetComponent<TweenAlpha>().onFinished , EndBrainFlush );
				break;
			case 6:
				// Removing EndBrainFlush first stops later flash finishes from advancing the flow
				// again. The duration returns to 1 s for the fade that ctrlFlowCorutine starts
				// next.
				EventDelegate.Remove( brainWordsBgObj.GetComponent<TweenAlpha>().onFinished , EndBrainFlush );
				brainWordsBgObj.GetComponent<TweenAlpha>().duration = 1.0f;
				bossFaceID = 1; bossHandID = 0;
				bossDispCtrl("Show",1.0f);
				setTextData();
				break;
			case 7:
				serifuObj.SetActive( true );
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 8:
				MyAudioManager.IS.Play( "SE_button" );
				setTextData();
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 9:
				MyAudioManager.IS.Play( "SE_button" );
				MyAudioManager.IS.Play( "BGM_account" );
				bossFaceID = 1; bossHandID = 2;
				bossDispCtrl("Show",1.0f);
				setTextData();
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 10:
				MyAudioManager.IS.Play( "SE_button" );
				bossFaceID = 1; bossHandID = 2;
				bossDispCtrl("Show",1.0f);
				setTextData();
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			// The tap button is hidden while the device vibrates; coroutine case 12 shows it again
			// after 1 s.
			case 11:
				MyAudioManager.IS.Play( "SE_button" );
				setTextData();
				serifuBtn.SetActive( false );
				Handheld.Vibrate();
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 12:
				MyAudioManager.IS.Play( "SE_button" );
				bossFaceID = 1; bossHandID = 1;
				bossDispCtrl("Show",1.0f);
				setTextData();
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 13:
				MyAudioManager.IS.Stop( MyAudioType.Bgm );
				MyAudioManager.IS.Play( "SE_stop2" );
				setTextData();
				serifuBtn.SetActive( false );
				// DOShakePosition arguments are duration 1.5 s, strength 20, vibrato 50,
				// randomness 90 and no snapping. Coroutine case 14 clears the red overlay and
				// restores the button after the same 1.5 s.
				bgObj.transform.DOShakePosition(  1.5f , 20.0f , 50 , 90 , false );
				bossObj.transform.DOShakePosition(  1.5f , 20.0f , 50 , 90 , false );
				serifuObj.transform.DOShakePosition(  1.5f , 20.0f , 50 , 90 , false );
				redFlushObj.SetActive( true );
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 14:
				MyAudioManager.IS.Stop( MyAudioType.Bgm );
				MyAudioManager.IS.Play( "BGM_account" );
				bossFaceID = 1; bossHandID = 0;
				bossDispCtrl("Show",1.0f);
				setTextData();
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 15:
				MyAudioManager.IS.Play( "SE_button" );
				bossFaceID = 1; bossHandID = 0;
				bossDispCtrl("Show",1.0f);
				setTextData();
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 16:
				MyAudioManager.IS.Play( "SE_button" );
				setTextData();
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 17:
				MyAudioManager.IS.Play( "SE_button" );
				bossFaceID = 1; bossHandID = 2;
				bossDispCtrl("Show",1.0f);
				setTextData();
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 18:
				MyAudioManager.IS.Stop( MyAudioType.Bgm );
				MyAudioManager.IS.Play( "BGM_youki" );
				setTextData();
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 19:
				MyAudioManager.IS.Play( "SE_button" );
				bossFaceID = 1; bossHandID = 1;
				bossDispCtrl("Show",1.0f);
				setTextData();
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 20:
				MyAudioManager.IS.Play( "SE_button" );
				setTextData();
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			// Sets no text; endExec saves and leaves the scene. flowStep still becomes 22, which
			// has no coroutine case.
			case 21:
				MyAudioManager.IS.Play( "SE_button" );
				endExec();
				break;

			}
			#endregion
		}
		else
		{

			#region フロー制御switch
			switch( flowStep )
			{
			case 0:
				setTextData();
				serifuObj.SetActive( true );
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 1:
				MyAudioManager.IS.Play( "SE_button" );
				serifuObj.SetActive( false );
				bossFaceID = 3; bossHandID = 2;
				bossDispCtrl("FadeIn" , 0.5f);
				break;
			case 2:
				setTextData();
				serifuObj.SetActive( true );
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 3:
				MyAudioManager.IS.Play( "SE_button" );
				setTextData();
				serifuObj.SetActive( true );
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 4:
				// This step exists only in the repeat script and shifts the matching later cases
				// up by one.
				MyAudioManager.IS.Play( "SE_button" );
				serifuObj.SetActive( false );
				bossFaceID = 1; bossHandID = 0;
				bossDispCtrl("Show",1.0f);
				setTextData();
				// Deactivating and reactivating in the same call runs OnDisable and OnEnable on
				// the dialogue box's components. The box ends up shown.
				serifuObj.SetActive( true );
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 5:
				MyAudioManager.IS.Stop( MyAudioType.Bgm );
				MyAudioManager.IS.Play( "BGM_ed" );
				brainWordsBgObj.SetActive( true );
				break;
			case 6:
				serifuObj.SetActive( false );
				brainWordsBgObj.GetComponent<TweenAlpha>().duration = 0.1f;
				EventDelegate.Set( brainWordsBgObj.GetComponent<TweenAlpha>().onFinished , EndBrainFlush );
				break;
			case 7:
				EventDelegate.Remove( brainWordsBgObj.GetComponent<TweenAlpha>().onFinished , EndBrainFlush );
				brainWordsBgObj.GetComponent<TweenAlpha>().duration = 1.0f;
				bossFaceID = 1; bossHandID = 1;
				bossDispCtrl("Show",1.0f);
				setTextData();
				break;
			case 8:
				serifuObj.SetActive( true );
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 9:
				MyAudioManager.IS.Play( "SE_button" );
				setTextData();
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 10:
				MyAudioManager.IS.Play( "SE_button" );
				MyAudioManager.IS.Play( "BGM_account" );
				serifuObj.SetActive( false );
				bossFaceID = 1; bossHandID = 0;
				bossDispCtrl("Show",1.0f);
				setTextData();
				serifuObj.SetActive( true );
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 11:
				MyAudioManager.IS.Play( "SE_button" );
				serifuObj.SetActive( false );
				bossFaceID = 3; bossHandID = 2;
				bossDispCtrl("Show",1.0f);
				setTextData();
				serifuObj.SetActive( true );
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 12:
				MyAudioManager.IS.Play( "SE_button" );
				setTextData();
				serifuBtn.SetActive( false );
				Handheld.Vibrate();
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 13:
				MyAudioManager.IS.Play( "SE_button" );
				serifuObj.SetActive( false );
				bossFaceID = 1; bossHandID = 2;
				bossDispCtrl("Show",1.0f);
				setTextData();
				serifuObj.SetActive( true );
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 14:
				MyAudioManager.IS.Stop( MyAudioType.Bgm );
				MyAudioManager.IS.Play( "SE_stop2" );
				setTextData();
				serifuBtn.SetActive( false );
				bgObj.transform.DOShakePosition(  1.5f , 20.0f , 50 , 90 , false );
				bossObj.transform.DOShakePosition(  1.5f , 20.0f , 50 , 90 , false );
				serifuObj.transform.DOShakePosition(  1.5f , 20.0f , 50 , 90 , false );
				redFlushObj.SetActive( true );
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 15:
				MyAudioManager.IS.Play( "SE_button" );
				MyAudioManager.IS.Play( "BGM_account" );
				serifuObj.SetActive( false );
				bossFaceID = 2; bossHandID = 2;
				bossDispCtrl("Show",1.0f);
				setTextData();
				serifuObj.SetActive( true );
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 16:
				MyAudioManager.IS.Play( "SE_button" );
				serifuObj.SetActive( false );
				bossFaceID = 1; bossHandID = 2;
				bossDispCtrl("Show",1.0f);
				setTextData();
				serifuObj.SetActive( true );
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 17:
				MyAudioManager.IS.Play( "SE_button" );
				serifuObj.SetActive( false );
				bossFaceID = 1; bossHandID = 1;
				bossDispCtrl("Show",1.0f);
				setTextData();
				serifuObj.SetActive( true );
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 18:
				MyAudioManager.IS.Play( "SE_button" );
				setTextData();
				MyButtonManager.IS.SetUseState( true , MyButtonType.All );
				break;
			case 19:
				MyAudioManager.IS.Play( "SE_button" );
				// Final repeat step; flowStep becomes 20, which has no coroutine case.
				endExec();
				break;
			}
			#endregion
		}
		// Incremented before the coroutine starts, so each coroutine case number is one above the
		// CtrlFlow case that scheduled it; for example, coroutine case 5 follows CtrlFlow case 4.
		flowStep++;
		// A new coroutine starts on every call, even when no case matches and it ends at once.
		StartCoroutine(ctrlFlowCorutine());

	}
	/// <summary>
	/// フロー制御補助コルーチン
	/// </summary>
	/// <returns>The flow corutine.</returns>
	IEnumerator ctrlFlowCorutine()
	{
		// LoopCount only changes in endExec, so this picks the same script CtrlFlow used.
		if( AppDataManager.IS.User.LoopCount == 0 )//1周目
		{
			#region フロー制御switch
			switch( flowStep )
			{
			case 5:
				yield return new WaitForSeconds( 3.5f );
				brainWordsLabelObj.SetActive( true );
				break;
			case 6:
				// After 3 s, the typing is disabled, the label is hidden and the music stops.
				// Reversing the background starts the 0.1 s flash chain handled by EndBrainFlush.
				yield return new WaitForSeconds( 3.0f );
				bossFaceID = 1; bossHandID = 0;
				bossDispCtrl("Show",1.0f);
				MyAudioManager.IS.Stop( MyAudioType.Bgm );
				MyAudioManager.IS.Play( "SE_stop" );
				EventDelegate.Remove( brainWordsLabelObj.GetComponent<TypewriterEffect>().onFinished , NextCtrlFlow );
				brainWordsLabelObj.GetComponent<TypewriterEffect>().enabled = false;
				brainWordsLabelObj.SetActive( false );
				brainWordsBgObj.GetComponent<TweenAlpha>().PlayReverse();
				break;
			case 7:
				// Runs after CtrlFlow step 6. One frame later the finish list is replaced with
				// NextCtrlFlow, and a frame after that the 1 s reverse starts; its finish runs
				// CtrlFlow step 7.
				yield return null;
				EventDelegate.Set(brainWordsBgObj.GetComponent<TweenAlpha>().onFinished , NextCtrlFlow);
				yield return null;
				brainWordsBgObj.GetComponent<TweenAlpha>().PlayReverse();
				break;
			case 12:
				yield return new WaitForSeconds( 1.0f );
				serifuBtn.SetActive(true);
				break;
			case 14:
				yield return new WaitForSeconds( 1.5f );
				redFlushObj.SetActive( false );
				serifuBtn.SetActive(true);
				break;
			}
			#endregion
		}
		else
		{

			#region フロー制御switch
			// Same delayed actions as the first-time switch, each one step later.
			switch( flowStep )
			{
			case 6:
				yield return new WaitForSeconds( 3.5f );
				brainWordsLabelObj.SetActive( true );
				break;
			case 7:
				yield return new WaitForSeconds( 3.0f );
				bossFaceID = 1; bossHandID = 0;
				bossDispCtrl("Show",1.0f);
				MyAudioManager.IS.Stop( MyAudioType.Bgm );
				MyAudioManager.IS.Play( "SE_stop" );
				EventDelegate.Remove( brainWordsLabelObj.GetComponent<TypewriterEffect>().onFinished , NextCtrlFlow );
				brainWordsLabelObj.GetComponent<TypewriterEffect>().enabled = false;
				brainWordsLabelObj.SetActive( false );
				brainWordsBgObj.GetComponent<TweenAlpha>().PlayReverse();
				break;
			case 8:
				yield return null;
				EventDelegate.Set(brainWordsBgObj.GetComponent<TweenAlpha>().onFinished , NextCtrlFlow);
				yield return null;
				brainWordsBgObj.GetComponent<TweenAlpha>().PlayReverse();
				break;
			case 13:
				yield return new WaitForSeconds( 1.0f );
				serifuBtn.SetActive(true);
				break;
			case 15:
				yield return new WaitForSeconds( 1.5f );
				redFlushObj.SetActive( false );
				serifuBtn.SetActive(true);
				break;
			}
			#endregion
		}
	}

	#endregion

	#region テキスト設定処理
	/// <summary>
	/// Sets the text data.
	/// </summary>
	private void setTextData()
	{
		// Picks the line by textStep, not flowStep. A textStep past the last case leaves the label
		// unchanged.
		if( AppDataManager.IS.User.LoopCount == 0 )//1周目
		{
			#region フロー制御switch
			switch( textStep )
			{
			case 0:
				serifuUIL.text = "「…终于一亿元了…」";
				break;
			case 1:
				serifuUIL.text = "屋久佐「8000…9000…确实有一亿元」";
				break;
			case 2:
				serifuUIL.text = "「这样一来就全部还清债款了吧？」";
				break;
			case 3:
				serifuUIL.text = "屋久佐「你说这种话是不是有点早？」";
				break;
			case 4:
				serifuUIL.text = "「啊？」";
				break;
			case 5:
				serifuUIL.text = "屋久佐「确实”一亿元”全部还清了。没错――」";
				break;
			case 6:
				serifuUIL.text = "屋久佐「”我是说了”一亿、但没说是元啊？";
				break;
			case 7:
				serifuUIL.text = "「啊、难、难道说…」";
				break;
			case 8:
				serifuUIL.text = "屋久佐「没错、你的债款”不是”一亿元”而是”一亿美元！」";
				break;
			case 9:
				serifuUIL.text = "「啊啊啊啊啊啊啊啊！！」";
				break;
			case 10:
				serifuUIL.text = "屋久佐「但是、我非常认可你的努力程度」";
				break;
			case 11:
				serifuUIL.text = "屋久佐「所以这次我把120亿元债款…」";
				break;
			case 12:
				serifuUIL.text = "「（…为你）」";
				break;
			case 13:
				serifuUIL.text = "屋久佐「减少到5亿元」";
				break;
			case 14:
				serifuUIL.text = "「额、真的吗！　非常感谢！！」";
				break;
			case 15:
				serifuUIL.text = "屋久佐「加油吧」";
				break;
			case 16:
				serifuUIL.text = "「还剩5亿元…那么、今天努力营业吧！」";
				break;
			}
			#endregion
		}
		else
		{

			#region フロー制御switch
			switch( textStep )
			{
			case 0:
				serifuUIL.text = "「屋久佐先生！我给你带来5亿元了！」";
				break;
			case 1:
				serifuUIL.text = "屋久佐「３亿…４亿…确实是5亿」";
				break;
			case 2:
				serifuUIL.text = "「那么这次是全部还清了吧！？」";
				break;
			case 3:
				serifuUIL.text = "屋久佐「是啊…债款还完了」";
				break;
			case 4:
				serifuUIL.text = "屋久佐「你说这种话是不是有点早？」";
				break;
			case 5:
				serifuUIL.text = "「啊？」";
				break;
			case 6:
				serifuUIL.text = "屋久佐「确实“欠我个人的债款”是还清了。但是呢――」";
				break;
			case 7:
				serifuUIL.text = "屋久佐「但是在偿还时期还有利息部分呢」";
				break;
			case 8:
				serifuUIL.text = "「…难道说…」";
				break;
			case 9:
				serifuUIL.text = "屋久佐「没错、利息还有5亿元、必须还清这些钱」";
				break;
			case 10:
				serifuUIL.text = "「啊啊啊啊啊啊啊啊啊啊啊」";
				break;
			case 11:
				serifuUIL.text = "屋久佐「真烦！这是你自己选择的！」";
				break;
			case 12:
				serifuUIL.text = "屋久佐「放心吧、讨债时间和原来的一样」";
				break;
			case 13:
				serifuUIL.text = "屋久佐「加油吧」";
				break;
			case 14:
				serifuUIL.text = "「还剩5亿…加油…」";
				break;
			}
			#endregion
		}
		// Advances on every call, matched or not. The first-time flow makes 17 calls for cases
		// 0-16 and the repeat flow 15 calls for cases 0-14.
		textStep++;
	}
	
	/// <summary>
	/// Settings the name of the brain word.
	/// </summary>
	private void settingBrainWords()
	{
		// Both branches set the same speed of 5.
		int speed = 5;
		
		if( AppDataManager.IS.User.LoopCount == 0 )//1周目
		{
			brainWordsLabelObj.GetComponent<UILabel>().text = "太好了…终于恢复自由身了…\n去夺回失去的青春吧…！！";
			
			speed = 5;
			
			brainWordsLabelObj.GetComponent<TypewriterEffect>().charsPerSecond = speed;
			// Tween duration equals the typing time, characters divided by characters per second:
			// 30 characters at 5 per second gives 6 s. The newline counts as one character.
			brainWordsBgObj.GetComponent<TweenAlpha>().duration = (float)brainWordsLabelObj.GetComponent<UILabel>().text.Length / speed;
		}
		else//loop回数が1以上の場合
		{
			brainWordsLabelObj.GetComponent<UILabel>().text = "太好了…终于恢复自由身了…\n这次一定要夺回失去的青春――";
			
			speed = 5;
			
			brainWordsLabelObj.GetComponent<TypewriterEffect>().charsPerSecond = speed;
			brainWordsBgObj.GetComponent<TweenAlpha>().duration = (float)brainWordsLabelObj.GetComponent<UILabel>().text.Length / speed;
		}
	}
	#endregion

	#region 終了処理
	/// <summary>
	/// 終了処理
	/// </summary>
	private void endExec()
	{

		//セーブデータ　更新用セット
		AppDataManager.IS.User.Debt = ( ulong )newDebt;
		// The incremented LoopCount makes the next ending use the repeat script. Clearing IsEnding
		// stops LoadScene from routing back to Ending.
		AppDataManager.IS.User.LoopCount++;
		AppDataManager.IS.User.IsEnding = false;
		// User data is saved before the fade starts, so it is written before the scene changes.
		AppDataManager.IS.SaveUser( true );


		//フェードアウト処理
		MyEffect.FadeOutNGUI( 1.0f, 0.0f, 99999 );
		// The coroutine waits the same 1 s as the fade before loading Top.
		StartCoroutine(endExecCorutine());
	}
	/// <summary>
	/// 終了処理補助コルーチン
	/// </summary>
	IEnumerator endExecCorutine()
	{
		yield return new WaitForSeconds( 1.0f );

		AppDataManager.IS.SetHostData();
		AppManager.IS.LoadScene( "Top" );
	}

	#endregion

}
