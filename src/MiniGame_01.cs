/*
 * Runs a strength-tester mini game. GameStart shows the power meter, starts its tween and enables
 * the attack button after 0.1 s. An attack press freezes the meter, swings the hammer and, 0.3 s
 * later, pushes the anchor upward with a force scaled by the meter height. ClearEvent and the two
 * failure handlers end the round, and clearing the flags in any outcome makes later failure calls
 * return early. Every outcome ends in Reset plus its UnityEvent; the clear one follows a
 * three-second cracker sequence.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;

public class MiniGame_01: MonoBehaviour
{

    public Rigidbody anchor;
    public TweenRotation hammer;

    public GameObject[] star_effect;

    public Transform meter;
    public GameObject power;

    public GameObject btn_start;
    public GameObject btn_attack;

    public ParticleSystem[] cracker;


    public float max_velo;


    /// <summary>
    /// True from the smash until an outcome. FaildEvent acts only while it is set.
    /// </summary>
    private bool btn_on;
    /// <summary>
    /// A copy of btn_on taken 0.3 s after the smash. SubFaildEvent acts only while it is set.
    /// </summary>
    private bool stay_on;


    [SerializeField]
    private UnityEvent On_Clear;
    [SerializeField]
    private UnityEvent On_Faild;


    ///攻撃///
    public IEnumerator Attack()
    {
        AudioController.Play( "swing" );

        // Disabling the collider first stops a second press from starting another swing.
        btn_attack.GetComponent<Collider>().enabled = false;
        meter.GetComponent<TweenPosition>().enabled = false;

        hammer.PlayForward();

        yield return new WaitForSeconds( 0.3f );

        AudioController.Play( "smash" );
        // btn_on opens the first failure window at impact; stay_on opens the second one 0.3 s
        // later, unless a clear or a failure has closed the first one by then.
        btn_on = true;

        StartCoroutine( ShowEffect( 0 ) );
        AddVelocity();

        yield return new WaitForSeconds( 0.3f );

        stay_on = btn_on;
    }

    public void AddVelocity()
    {
        // Lift is meter height times (max_velo / 3.54 - 20). For example, max_velo 354 gives a
        // factor of 80, so a height of 2 yields 160. A max_velo below 70.8, or a negative height,
        // makes the force point down.
        float lift = meter.localPosition.y * ( max_velo / 3.54f - 20f );
        anchor.AddForce( 0f, lift, 0f );
    }

    public void Reset()
    {
        btn_attack.GetComponent<Collider>().enabled = false;
        power.SetActive( false );
        btn_start.SetActive( true );

        hammer.enabled = false;

        hammer.ResetToBeginning();
        meter.GetComponent<TweenPosition>().ResetToBeginning();
        // Returns the anchor to a fixed start position for the next round.
        anchor.transform.localPosition = new Vector3( -0.8f, -2f, -0.15f );

    }

    public void PowerBtn()
    {
        StartCoroutine( Attack() );
    }

    public void ClearEvent()
    {
        btn_on = false;
        stay_on = false;

        AudioController.Play( "gong" );
        StartCoroutine( CrackerOn() );
        StartCoroutine( ShowEffect( 1 ) );
    }

    public void FaildEvent()
    {
        if( !btn_on )
            return;
        Reset();
        btn_on = false;
        stay_on = false;
        if( On_Faild != null )
            On_Faild.Invoke();
    }

    public void SubFaildEvent()
    {
        if( !stay_on )
            return;
        Reset();
        btn_on = false;
        stay_on = false;
        if( On_Faild != null )
            On_Faild.Invoke();
    }

    public void GameStart()
    {
        AudioController.Play( "btn_01" );
        power.SetActive( true );
        btn_start.SetActive( false );
        StartCoroutine( BtnLimiter() );
        meter.GetComponent<TweenPosition>().PlayForward();
    }

    private IEnumerator ShowEffect( int num )
    {
        star_effect[ num ].SetActive( true );
        yield return new WaitForSeconds( 0.2f );
        star_effect[ num ].SetActive( false );
    }

    //ボタン反応制限
    private IEnumerator BtnLimiter()
    {
        // The attack collider stays off for the first 0.1 s after the start press.
        yield return new WaitForSeconds( 0.1f );
        btn_attack.GetComponent<Collider>().enabled = true;
    }

    //クラッカー発射
    private IEnumerator CrackerOn()
    {
        yield return new WaitForSeconds( 0.5f );
        AudioController.Play( "cracker" );
        cracker[ 0 ].Play();
        yield return new WaitForSeconds( 0.5f );
        AudioController.Play( "cracker" );
        cracker[ 1 ].Play();
        // Reset and On_Clear fire 3 s after ClearEvent, once both crackers have gone off.
        yield return new WaitForSeconds( 2.0f );
        Reset();

        if( On_Clear != null )
            On_Clear.Invoke();
    }
}
