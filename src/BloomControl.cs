using UnityEngine;
using System.Collections;

/// <summary>
/// Pulses the bloom intensity between low and high values, holding at each end for wait_time
/// seconds.
/// </summary>
public class BloomControl : MonoBehaviour
{

    public UnityStandardAssets.ImageEffects.BloomAndFlares bloom;

    public Coroutine moving_intensity;

    public float max_intensity;
    public float min_intensity;
    public float fade_intarval;

    public float wait_time;

    // Use this for initialization
    public void Init()
    {
        bloom.bloomIntensity = min_intensity;
        StartCoroutine( BloomFade() );
    }

    public void BloomActive( bool active )
    {
        if( active )
            bloom.enabled = true;
        else
            bloom.enabled = false;
    }

    private IEnumerator BloomFade()
    {
        float count = 0.0f;
        bool pingpong = false;

        while( true )
        {
            if( !pingpong )
            {
                yield return null;
                count += Time.deltaTime;

                // Intensity rises at max_intensity / fade_intarval per second, e.g. max 2 and
                // interval 4 give 0.5 per second, so count 1 yields 0.5.
                bloom.bloomIntensity = count * ( max_intensity / fade_intarval );

                // The turn point compares the elapsed count with fade_intarval, so the intensity
                // peaks at max_intensity.
                if( count >= fade_intarval - 0.01f )
                {
                    pingpong = true;

                    yield return new WaitForSeconds( wait_time );
                }
            }

            else if( pingpong )
            {
                yield return null;
                count -= Time.deltaTime;

                bloom.bloomIntensity = count * ( max_intensity / fade_intarval );

                // The downward turn compares the intensity with min_intensity, so the intensity
                // bottoms out at min_intensity.
                if( bloom.bloomIntensity <= min_intensity + 0.01f )
                {
                    pingpong = false;

                    yield return new WaitForSeconds( wait_time );
                }
            }

        }

    }


}
