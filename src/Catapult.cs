/*
 * Launches bullet prefabs on ballistic arcs that reach a target point after a set time. Params are
 * queued with AddList and fired together by Catapult_Fire, which then empties the queue. Each
 * Param mirrors its x offset when the DirectionHandler faces left and sets the shared bullet and
 * time fields before Fire(Vector2) spawns and launches the projectile.
 */
using System.Collections.Generic;
using UnityEngine;

public class Catapult : MonoBehaviour
{
    public List<Param> bulletList;
    public float time;
    public GameObject bullet;

    GameObject _root;

    public DirectionHandler directionHandler{get;private set;}
    public WeaponOwner weaponOwner{get;private set;}

    void Awake()
    {
        _root = GameObject.FindGameObjectWithTag("Root");
        bulletList = new List<Param>();
        directionHandler = GetComponent<DirectionHandler>();
        weaponOwner = GetComponent<WeaponOwner>();
    }

    public void AddList(Param inParam){
        bulletList.Add(inParam);
    }

    public void Reset(){
        bulletList.Clear();
    }

    public void Catapult_Fire(){
        foreach(var param in bulletList){
            Fire(param);
        }
        bulletList.Clear();
    }

    /// <summary>
    /// bullet and time are fields, so values set here stay in effect for later direct Fire(Vector2)
    /// calls.
    /// </summary>
    public void Fire(Param inParam){
        bullet = inParam.bullet;
        var pos = inParam.position;

        if(directionHandler != null && !directionHandler.isRight){
            pos.x = -pos.x;
        }

        switch(inParam.mode){
            case Mode.FixedTime:
            time = inParam.parameter;
            // In FixedTime mode, parameter is the flight time; any other mode value fires nothing.
            Fire( (Vector2)inParam.target.transform.position + pos);
            break;
            default:
            break;
        }
    }



    #region 未分別

    public void Fire(Vector2 inPos)
    {
        var obj = Instantiate(bullet);
        var weapon = obj.GetComponent<Weapon>();
        weapon.SetOwner(weaponOwner);
        var rig2d = obj.GetComponent<Rigidbody2D>();
        // Parenting to the catapult with a zero local position puts the bullet at the catapult's
        // origin. Reparenting to Root then stops it from following the catapult.
        rig2d.gameObject.transform.parent = transform;
        rig2d.gameObject.transform.localPosition = Vector3.zero;
        rig2d.gameObject.transform.parent = _root.transform;
        var pos = inPos - (Vector2)rig2d.transform.position;
        rig2d.velocity = _GetTargetSpeed(pos, rig2d.gravityScale * Physics.gravity.y);
    }

    private Vector2 _GetTargetSpeed(Vector2 inPos, float g)
    {
        // A zero or negative time returns zero velocity, so the bullet falls from rest.
        if (time <= 0) return new Vector2(0, 0);
        float px = inPos.x, py = inPos.y;
        float vx = px / time;
        float damp = 1.0f;
        // Solves dy = vy*t + g*t*t/2 for vy. Example: dx 4, dy 0, t 2 and g -9.81 give vx 2 and vy
        // 9.81.
        float vy = damp * (py / time - 0.5f * g * time);
        return new Vector2(vx, vy);
    }

    #endregion

    #region サブクラス

    public class Param
    {
        public Mode mode;
        //使用する弾
        public GameObject bullet;
        //ターゲット位置
        public GameObject target;
        //位置
        public Vector2 position;
        //パラメータ
        public float parameter;
    }

    public enum Mode{
        FixedTime,
    }

    #endregion

}
