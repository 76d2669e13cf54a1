/*
 * Runs a stage that hosts a mini game with three difficulty choices and keeps a top-three score
 * table in PlayerPrefs. Start seeds the table with defaults when keys are missing, shows it, and
 * initialises the shared UI, item, screen and bloom parts. It then moves to the start location and
 * waits one second before stage setup, ads, hint text, music and a two-second fade-in, and only
 * then shows the difficulty selector. Each difficulty button hides the selector, tunes mini_02 and
 * starts it. Whether the round fails or clears, its score is slotted into the table and the
 * selector returns.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;

public class Manager09 : GameManager
{

    public GameObject select_obj;
    public MiniGame_02 mini_02;

    public UILabel[] score;



    protected override IEnumerator Start()
    {
        // The seeds run only for missing keys, so saved scores survive restarts. The defaults 400,
        // 350 and 200 are repeated as fallbacks in every GetInt call below.
        if( PlayerPrefs.HasKey( "score_01" ) == false ) PlayerPrefs.SetInt( "score_01", 400 );
        if( PlayerPrefs.HasKey( "score_02" ) == false ) PlayerPrefs.SetInt( "score_02", 350 );
        if( PlayerPrefs.HasKey( "score_03" ) == false ) PlayerPrefs.SetInt( "score_03", 200 );

        score[ 0 ].text = string.Empty + PlayerPrefs.GetInt( "score_01", 400 );
        score[ 1 ].text = string.Empty + PlayerPrefs.GetInt( "score_02", 350 );
        score[ 2 ].text = string.Empty + PlayerPrefs.GetInt( "score_03", 200 );

        ui.InitUI();
        item.InitItem();
        screen.InitScreen();
        up_screen.InitUpscreen();
        bloom_control.Init();


        StartCoroutine( RandomPaulMove() );

        // The blocker is raised before the location move and the one-second wait. select_obj is
        // only shown after the fade-in completes.
        screen.blocker.SetActive( true );
        LocationMove( string.Empty + start_location );

        yield return new WaitForSeconds( 1.0f );

        //============================================================================================================
        //各スクリプト初期化
        //============================================================================================================
        InitStage();

        // Ads setup runs alongside the rest, while the hint text is awaited before the music
        // starts.
        StartCoroutine( AdsInit() );

        //ヒント文言を流し込む
        yield return StartCoroutine( HintTextInit( GameEngine.stage_num ) );

        //============================================================================================================
        //BGM開始
        //============================================================================================================
        AudioController.PlayMusic( "bgm_01" );

        //============================================================================================================
        //フェードイン
        //============================================================================================================
        yield return StartCoroutine( ui.fade.FadeIn( 2.0f ) );

        //============================================================================================================
        //ミニゲームスタート
        //============================================================================================================
        select_obj.SetActive( true );
    }

    //============================================================================================================
    // 毎フレーム更新
    //============================================================================================================
    protected override void StageUpdate()
    {

    }


    //============================================================================================================
    // ギミック処理
    //============================================================================================================
    protected override void Gimmic( Transform obj3d = null, Transform obj2d = null )
    {
        // The gimmick, tap, back and location handlers add nothing and defer to GameManager.
        base.Gimmic( obj3d, obj2d );
    }


    //============================================================================================================
    //タップ
    //============================================================================================================
    public override void TapBtnAction()
    {
        base.TapBtnAction();
    }

    //============================================================================================================
    //戻る
    //============================================================================================================
    public override void BackBtnAction()
    {
        base.BackBtnAction();
    }


    //============================================================================================================
    //画面遷移イベント
    //============================================================================================================
    public override void LocationEvent( int screen_num )
    {
        base.LocationEvent( screen_num );
    }


    /// <summary>
    /// Easy, normal and hard differ only in the values written. wave_limit (15/20/30) and
    /// score_norma (100/200/300) rise, while feint_range (20/16/12), the move range and the wait
    /// ceiling fall. All seven fields are set before BtnStart is called.
    /// </summary>
    public void EazyMode()
    {
        select_obj.SetActive( false );
        mini_02.wave_limit = 15;
        mini_02.score_norma = 1 * 100;
        mini_02.feint_range = 20;
        mini_02.move_min = 0.5f;
        mini_02.move_max = 1.0f;
        mini_02.wait_min = 0.0f;
        mini_02.wait_max = 0.5f;
        mini_02.BtnStart();
    }

    public void NormalMode()
    {
        select_obj.SetActive( false );
        mini_02.wave_limit = 20;
        mini_02.score_norma = 2 * 100;
        mini_02.feint_range = 16;
        mini_02.move_min = 0.4f;
        mini_02.move_max = 0.7f;
        mini_02.wait_min = 0.0f;
        mini_02.wait_max = 0.3f;
        mini_02.BtnStart();
    }

    public void HardMode()
    {
        select_obj.SetActive( false );
        mini_02.wave_limit = 30;
        mini_02.score_norma = 3 * 100;
        mini_02.feint_range = 12;
        mini_02.move_min = 0.2f;
        mini_02.move_max = 0.4f;
        mini_02.wait_min = 0.0f;
        mini_02.wait_max = 0.18f;
        mini_02.BtnStart();
    }

    /// <summary>
    /// Failure and clear are handled identically: the round score is ranked and the selector is
    /// shown again for another try.
    /// </summary>
    public override void MiniGame02Faild()
    {
        SetScore( mini_02.score );

        select_obj.SetActive( true );
    }

    protected override void MiniGame02Clear()
    {
        SetScore( mini_02.score );

        select_obj.SetActive( true );
    }

    /// <summary>
    /// Inserts num into the descending three-slot table, shifting lower entries down and dropping
    /// the old third. Only a strictly higher score places, so a tie with a slot changes nothing.
    /// </summary>
    private void SetScore( int num )
    {
        int score01 = PlayerPrefs.GetInt( "score_01", 400 );
        int score02 = PlayerPrefs.GetInt( "score_02", 350 );
        int score03 = PlayerPrefs.GetInt( "score_03", 200 );

        // Example: with 400/350/200, a score of 380 fails this test and passes the next, giving
        // 400/380/350; a score of 500 gives 500/400/350.
        if( num > score01 )
        {
            PlayerPrefs.SetInt( "score_01", num );
            PlayerPrefs.SetInt( "score_02", score01 );
            PlayerPrefs.SetInt( "score_03", score02 );
        }
        else if( num > score02 )
        {
            PlayerPrefs.SetInt( "score_02", num );
            PlayerPrefs.SetInt( "score_03", score02 );
        }
        else if( num > score03 )
        {
            PlayerPrefs.SetInt( "score_03", num );
        }

        // The labels are refreshed from the stored values, so they show the table even when num
        // did not place.
        score[ 0 ].text = string.Empty + PlayerPrefs.GetInt( "score_01", 400 );
        score[ 1 ].text = string.Empty + PlayerPrefs.GetInt( "score_02", 350 );
        score[ 2 ].text = string.Empty + PlayerPrefs.GetInt( "score_03", 200 );
    }

}
