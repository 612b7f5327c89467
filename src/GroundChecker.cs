/*
 * Classifies a body's ground contact each physics step as foothold, glide, sky, knock-back or
 * bind. FixedUpdate collects downward ray hits from the child GroundPoint and sorts them left to
 * right. It combines their surface normals with the GroundPoint's collision contacts, and the
 * forced-sky flag and knockBackState then override the result. SetDisable pins the state at Bind
 * until SetEnable, and TryGetContactPoint2D reads the edge hits kept from the last step.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ARPG.Common;

[RequireComponent(typeof(Rigidbody2D))]
public class GroundChecker : MonoBehaviour
{
    [Tooltip("この角度までの傾斜を接地判定とみなします")]
    public float limitAngleForGround = 45;

    [HideInInspector]public List<RaycastHit2D> _listRayCastHit2D_Now;

    public enum State
    {
        Foothold,
        Foothold_LineCast,
        Glide,
        Sky,
        Bind,
        KnockBack,
    }

    //出力
    State _state;
    /// <summary>
    /// Set from outside; it lasts only while the body is off a foothold, after which FixedUpdate
    /// clears it.
    /// </summary>
    public bool knockBackState{get;set;}

    //以下実装
    LayerMask _groundLayer;
    GroundPoint _groundPoint;   //直下にあるGroundPointのコンポーネント

    bool _forceSkyState;

    public State state
    {
        get { return _state; }
        set{
            _state = value;
        }
    }
    public bool isFoothold
    {
        get
        {
            return state == State.Foothold || 
            state == State.Foothold_LineCast;
        }
    }
    public bool isGlide
    {
        get
        {
            return state == State.Glide;
        }
    }
    public bool isSky
    {
        get
        {
            return state == State.Sky;
        }
    }

    /// <summary>
    /// KnockBack and Bind count as neither ground nor sky.
    /// </summary>
    public bool isGround
    {
        get
        {
            return isFoothold || isGlide;
        }
    }

    public void SetDisable()
    {
        state = State.Bind;
        // Requires a GroundPoint child; disabling it also drops that child's stored contacts.
        _groundPoint.SetDisable();
    }

    public void SetEnable()
    {
        state = State.Sky;
        _groundPoint.SetEnable();
    }

    public bool TryGetContactPoint2D(TypeDirection inType,out Vector2 outNormal)
    {
        outNormal = Vector2.zero;
        if(state == State.Sky) return false;
        if(_listRayCastHit2D_Now.Count == 0) return false;
        if(inType == TypeDirection.Left){
            // Hits are sorted by x, so Left reads the leftmost ray's normal and any other
            // direction reads the rightmost.
            outNormal = _listRayCastHit2D_Now.First().normal;
        }else
        {
            outNormal = _listRayCastHit2D_Now.Last().normal;
        }
        return true; 
    }

    #region
    
    void Awake()
    {
        _groundPoint = this.GetComponentInChildren<GroundPoint>();
        _listRayCastHit2D_Now = new List<RaycastHit2D>();
        state = State.Sky;
    }

    public void CallSky()
    {
        _forceSkyState = true;
    }

    public void OffSky()
    {
        _forceSkyState = false;       
    }

    #endregion

    void _updateRaycastData(){
        _listRayCastHit2D_Now.Clear();

        //グラウンドポイントなしは空判定
        if(_groundPoint == null){
            return;
        }

        foreach(var hit in _groundPoint.GetAllRaycast()){
            _listRayCastHit2D_Now.Add(hit);
        }

        //ソート
        _listRayCastHit2D_Now.Sort((a,b)=>{
            // Orders hits by ascending x in thousandths. For example, x 1.2 against 0.5 gives 700,
            // so 1.2 goes after it; points less than 0.001 apart compare equal.
            return (int)((a.point.x*1000)-(b.point.x*1000));
        });

    }


    #region 毎フレーム状態更新
        void FixedUpdate()
        {
            // The ray list is refreshed even while bound, so TryGetContactPoint2D stays current.
            _updateRaycastData();
            if(state == State.Bind){
                return;
            }

            //計算
            State calcState = _calculateGroundState();
            bool isFoothold = calcState == State.Foothold || 
                calcState == State.Foothold_LineCast;

            //空なら空
            if(_forceSkyState){
                calcState = State.Sky;
            }

            // isFoothold comes from the computed state before forced sky is applied. So knock-back
            // still ends on landing while sky is forced, and otherwise KnockBack overrides forced
            // sky.
            if(knockBackState && !isFoothold){
                calcState = State.KnockBack;
            }else{
                knockBackState = false;
            }

            //状態の更新
            state = calcState;
        }

        State _calculateGroundState(){
            var calcState = State.Foothold;

            if(_listRayCastHit2D_Now.Count == 0){
                calcState = State.Sky;
            }else{
                // レイキャストは受け取ったが
                // 斜めのオブジェクト判定なら滑空にする
                calcState = State.Glide;
                foreach(var hit in _listRayCastHit2D_Now){
                    // A normal within limitAngleForGround of up counts as footing. With the
                    // default 45, (0.5, 0.866) at 30 degrees gives Foothold, while (0.866, 0.5) at
                    // 60 degrees stays Glide.
                    var angle = Vector2.Angle(hit.normal,Vector2.up);
                    if(angle < limitAngleForGround){
                        calcState = State.Foothold;

                        //接地点が０かどうか
                        if(_groundPoint.CollisionNum <= 0){
                            // Foothold_LineCast marks footing seen only by rays, with no collision
                            // contact yet.
                            calcState = State.Foothold_LineCast;
                        }
                    }
                }
            }

            // - グライドポイントの場合は滑空にする
            if(_groundPoint != null && _groundPoint.IsAllGlideGround())
            {
                // If every contact is on GlideGround, the result becomes Glide whatever it was,
                // even Sky.
                calcState = State.Glide;
            }

            return calcState;
        }

    #endregion

}
