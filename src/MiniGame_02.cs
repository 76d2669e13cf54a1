using UnityEngine;
using UnityEngine.Events;
using System.Collections;

/// <summary>
/// Reaction game: wave_limit waves, each showing the target (or, now and then, the feint) for a
/// short random time. Hitting the target scores, hitting the feint loses points.
/// </summary>
public class MiniGame_02 : MonoBehaviour
{
    public GameObject target;
    public GameObject feint;

    public int wave_limit;
    public int score_norma;
    public int feint_range;
    public float move_min;
    public float move_max;
    public float wait_min;
    public float wait_max;

    public int score { get; set; }

    [SerializeField]
    private UnityEvent On_Clear;
    [SerializeField]
    private UnityEvent On_Faild;

    public void BtnStart()
    {
        score = 0;
        StartCoroutine( Wave() );
    }

    // The target's button.
    public void TapBtn()
    {
        if( target.activeSelf )
        {
            score += 20;
            target.SetActive( false );
        }
        else if( feint.activeSelf )
        {
            score -= 20;
        }
    }

    private IEnumerator Wave()
    {
        for( int i = 0; i < wave_limit; i++ )
        {
            yield return new WaitForSeconds( Random.Range( wait_min, wait_max ) );
            GameObject obj = Random.Range( 0, feint_range ) == 0 ? feint : target;
            obj.SetActive( true );
            yield return new WaitForSeconds( Random.Range( move_min, move_max ) );
            obj.SetActive( false );
        }

        if( score >= score_norma )
            On_Clear.Invoke();
        else
            On_Faild.Invoke();
    }
}
