/*
 * Stage-select book run as a state machine: Update calls the method in _stateAction and each state
 * picks the next. Touching the book shows its sprite; Attack stops the player, sets
 * DelegatableControl.delegated, and eases the camera to move_pos, where the cursor roams; touching
 * an object glides the cursor onto it, and Jump eases back. Awake needs the Player and MainCamera
 * tags, a player "body" child and MapSelect objects.
 */
using UnityEngine;
using ARPG;
using UnityEngine.Assertions;
using System;

public class StageSelectBook: MonoBehaviour
{
    public InputManager input {get; private set;}

    private SpriteRenderer _renderer;
    private Action _stateAction;
    private Collider2D _collider;
    private Collider2D _playerBody;

    private Canvas _canvasMapSelect;
    private GameObject _movePosition;

    private GameObject _player;
    private Camera _camera;
    private StageSelectCursor _stageSelectCursor;

    // 遷移速度
    public float toMapTrasitionTime = 1.0f;
    // カーソル移動時間
    public float moveToObjectTime = 0.3f;
    private float _time;

    private Vector3 _defaultPosition;
    private Vector3 _mapPosition;

    private Vector3 _cursorStartPosition;
    private Vector3 _objectPosition;

     void Awake() {
        _player = GameObject.FindGameObjectWithTag("Player");
        _playerBody = _player.transform.Find("body").gameObject.GetComponent<Collider2D>();

        _player.GetComponent<ShootAction>().enabled = false;
        _player.GetComponent<HammerAction>().enabled = false;
        _player.GetComponent<JumpAction>().enabled = false;

        _renderer = GetComponent<SpriteRenderer>();
        _renderer.enabled = false;
        _collider = GetComponent<Collider2D>();

        _stateAction = _State_Idle;

        _camera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();

        _canvasMapSelect = GameObject.Find("MapSelect").GetComponent<Canvas>();
        _movePosition = GameObject.Find("MapSelect/move_pos");
        _stageSelectCursor = GameObject.Find("MapSelect/map_cursor").GetComponent<StageSelectCursor>();
        _stageSelectCursor.gameObject.SetActive(false);
    }
    private void _State_Idle() {
        // The sprite is visible only while this collider touches the player's body collider.
        if (_collider.IsTouching(_playerBody)) {
            _renderer.enabled = true;
            _stateAction = _State_InputCheck;
        }
    }
    private void _State_InputCheck() {
        if (!_collider.IsTouching(_playerBody)) {
            _renderer.enabled = false;
            _stateAction = _State_Idle;
            return;
        }
        if (Finder.GetManager<InputManager>().GetButtonDown("Attack")) {
            _renderer.enabled = false;
            // The player stays delegated until _State_ToHome clears the flag.
            _player.GetComponent<MoveAction>().Move(0.0f);
            _player.GetComponent<DelegatableControl>().delegated = true;
            _stateAction = _State_ToMap;
            _time = 0.0f;

            _defaultPosition = _camera.transform.position;
            // Keeps the camera's depth: move_pos at (5, 3, 0) with the camera at z = -10 gives (5,
            // 3, -10).
            _mapPosition = (Vector3)(Vector2)_movePosition.transform.position + _defaultPosition.z * Vector3.forward;
        }
    }
    private void _State_ToMap() {
        _time = _time + Time.deltaTime;
        if (_time > toMapTrasitionTime) {
            _camera.transform.position = _mapPosition;
            _stageSelectCursor.gameObject.SetActive(true);
            _stateAction = _State_SelectStage;
        } else {
            // Sine easing: with a 1.0 duration and _time 0.5, t = sin(π/4) ≈ 0.71, so the camera
            // is about 71% of the way; past the duration it snaps to the end.
            _camera.transform.position = Vector3.Lerp( _defaultPosition, _mapPosition, Mathf.Sin(Mathf.PI /2 * _time/toMapTrasitionTime));
        }
    }
    private void _State_SelectStage() {
        if (Finder.GetManager<InputManager>().GetButtonDown("Jump")) {
            _stageSelectCursor.gameObject.SetActive(false);
            _stateAction = _State_ToHome;
            _time = 0.0f;
        } else if (_stageSelectCursor.isEnter) {
            // Not on a frame with Jump, so the return home is not overwritten.
            _time = 0.0f;

            // The goal is the entered object's x and y at the cursor's own z, and the glide starts
            // from where the cursor is now.
            _objectPosition = (Vector3)(Vector2)_stageSelectCursor.enterObject.transform.position + _stageSelectCursor.transform.position.z * Vector3.forward;
            _cursorStartPosition = _stageSelectCursor.transform.position;

            _stateAction = _State_MovingPosition;
        }
    }
    // カーソルの移動
    private void _State_MovingPosition() {
        _time = _time + Time.deltaTime;
        if (_time > moveToObjectTime) {
            _stageSelectCursor.transform.position = _objectPosition;
            // Clearing isEnter lets the next trigger entry start a new glide.
            _stageSelectCursor.isEnter = false;
            _stateAction = _State_SelectStage;
        } else {
            _stageSelectCursor.transform.position = Vector3.Lerp( _cursorStartPosition, _objectPosition, Mathf.Sin(Mathf.PI /2 * _time/moveToObjectTime));
        }
    }
    private void _State_ToHome() {
        _time = _time + Time.deltaTime;
        if (_time > toMapTrasitionTime) {
            _camera.transform.position = _defaultPosition;
            _renderer.enabled = true;
            _player.GetComponent<DelegatableControl>().delegated = false;
            // Returning to InputCheck rather than Idle: if the player has left the book,
            // InputCheck hides the sprite and drops to Idle next frame.
            _stateAction = _State_InputCheck;
        } else {
            _camera.transform.position = Vector3.Lerp( _mapPosition, _defaultPosition, Mathf.Sin(Mathf.PI /2 * _time/toMapTrasitionTime));
        }
    }

    void Update() {
        if (_stateAction != null) {
            _stateAction();
        }
    }
}
