/*
 * Tracks a six-step route through a repeating room. Each Move call records a number, and for the
 * first five calls it rebuilds which room objects are shown, based on the step count. The sixth
 * call instead compares the six recorded numbers with two fixed routes. A match reveals the desk
 * or the stamp together with both exit lights; anything else switches on the flashing light. Reset
 * restores the starting layout and clears the route, returning the room to step zero.
 */
using UnityEngine;

public class HorrorHouse : MonoBehaviour {

    //異世界水道
    public GameObject[] sc06_horror_obj;    //屋内ギミックに使うオブジェクト
    public RandomFlash sc06_horror_light; //屋内シーンの蛍光灯
    public TweenAlpha[] sc06_horror_exit;   //屋内シーンの出口ドアの光
    public GameObject sc06_horror_desk; //屋内シーンの受付デスク
    public GameObject sc06_stamp;   //500円（屋内シーン）

    /// <summary>
    /// Counts Move calls since Reset. It selects the layout in ChangeObject and triggers the route
    /// check once it reaches 5.
    /// </summary>
    public int move_cnt { get; set; }
    /// <summary>
    /// The route so far, built by appending each num's decimal digits in call order; for example,
    /// Move(0), Move(1), Move(2) give "012".
    /// </summary>
    public string move_num { get; set; }

    //移動判定メソッド
    public void Move( int num )
    {
        // The sixth call (count 5) records its number and judges the route without changing the
        // layout first.
        if( move_cnt == 5 )
        {
            move_cnt++;
            move_num += string.Empty + num;
            MoveCheck();
        }
        else ChangeObject( num );

    }

    //オブジェクト強弱を設定するメソッド
    private void ChangeObject( int num )
    {
        //1度オブジェクトを全て非アクティブ状態へ
        for( int i = 0 ; i < sc06_horror_obj.Length ; i++ ) sc06_horror_obj[ i ].SetActive( false );

        // The layout follows the count before this step, not the num passed in. Object 0 is never
        // reactivated here, so it only appears through Reset.
        switch( move_cnt )
        {
            //0回目のオブジェクト配列（1と2をアクティブに）
            case 0:
                sc06_horror_obj[ 1 ].SetActive( true );
                sc06_horror_obj[ 2 ].SetActive( true );
                break;

            //1回目のオブジェクト配列（1と2と3をアクティブに）
            case 1:
                sc06_horror_obj[ 1 ].SetActive( true );
                sc06_horror_obj[ 2 ].SetActive( true );
                sc06_horror_obj[ 3 ].SetActive( true );
                break;

            //2回目のオブジェクト配列（2と3をアクティブに）
            case 2:
                sc06_horror_obj[ 2 ].SetActive( true );
                sc06_horror_obj[ 3 ].SetActive( true );
                break;

            //3回目のオブジェクト配列（1と2と3をアクティブに）
            case 3:
                sc06_horror_obj[ 1 ].SetActive( true );
                sc06_horror_obj[ 2 ].SetActive( true );
                sc06_horror_obj[ 3 ].SetActive( true );
                break;

            //4回目のオブジェクト配列（1と3をアクティブに）
            case 4:
                sc06_horror_obj[ 1 ].SetActive( true );
                sc06_horror_obj[ 3 ].SetActive( true );
                break;
        }

        move_cnt++;
        move_num += string.Empty + num;
    }

    //正解かどうか判定するメソッド
    private void MoveCheck()
    {
        //とりあえずオブジェクトを全て非アクティブ状態へ
        for( int i = 0 ; i < sc06_horror_obj.Length ; i++ ) sc06_horror_obj[ i ].SetActive( false );

        //受付デスクのルートに入ったら、受付デスクと出口ドアをアクティブに
        if( move_num == "012210" )
        {
            sc06_horror_desk.SetActive( true );
            sc06_horror_exit[ 0 ].gameObject.SetActive( true );
            sc06_horror_exit[ 1 ].gameObject.SetActive( true );
        }

        //特典ルートに入ったら、500円と出口ドアをアクティブに
        else if( move_num == "011122" )
        {
            sc06_stamp.SetActive( true );
            sc06_horror_exit[ 0 ].gameObject.SetActive( true );
            sc06_horror_exit[ 1 ].gameObject.SetActive( true );
        }

        //間違えた時は蛍光灯をアクティブにしてランダムフラッシュ開始
        else
        {
            // Any route other than the two above ends here.
            sc06_horror_light.gameObject.SetActive( true );
            sc06_horror_light.FlashStart();
        }
    }

    public void Reset()
    {
        //経路系の変数を初期値に戻す
        move_num = string.Empty;
        // Clearing both makes the next Move start again from layout case 0.
        move_cnt = 0;

        //各リセットメソッドを実行
        sc06_horror_exit[ 0 ].ResetToBeginning();
        sc06_horror_exit[ 1 ].ResetToBeginning();
        sc06_horror_light.FlashStop();

        // The starting room shows objects 0, 1 and 3 only.
        sc06_horror_obj[ 0 ].SetActive( true );
        sc06_horror_obj[ 1 ].SetActive( true );
        sc06_horror_obj[ 2 ].SetActive( false );
        sc06_horror_obj[ 3 ].SetActive( true );

        sc06_horror_exit[ 0 ].gameObject.SetActive( false );
        sc06_horror_exit[ 1 ].gameObject.SetActive( false );
        sc06_horror_light.gameObject.SetActive( false );

        sc06_horror_desk.SetActive( false );
        sc06_stamp.SetActive( false );
    }

}
