/*
 * Drives a three-lane endless-runner character. While running, each playmode tick moves the asset
 * forward along Z by a fixed step and sets its X to the lane chosen by track. Lane changes come
 * from the arrow keys in mouse mode or from horizontal swipes on touch, and Step keeps track
 * within -1..1. A play substate for the current player asset starts running with the third-person
 * camera, and an editor or pause substate stops it and returns to the world camera.
 */
using UnityEngine;

public class X_Controls_Runner : X_Controls {
    const float SPEED = 0.03f;
    const float TRACK_WIDTH = 0.75f;
    const float SWIPE_DISTANCE = 5;

    /// <summary>
    /// Lane index relative to trackXPosition; Step limits it to -1, 0 or 1.
    /// </summary>
    int track = 0;
    /// <summary>
    /// X position captured at StartControls; Run adds the lane offset to it.
    /// </summary>
    float trackXPosition = 0;
    float swipeStartX = 0;

    bool running = false;

    Vector2 screenDimensions { get; set; }

    public override void OnSubStateChangeSpecific(GuiSubState subState)
    {
        if (asset != game.assets.currentPlayerAsset)
        {
            return;
        }

        if (subState == GuiSubState.editorPlay || subState == GuiSubState.playPlay)
        {
            StartControls();
        }
        else if (subState == GuiSubState.editorActive || subState == GuiSubState.playPause)
        {
            StopControls();
        }
    }

    public override void Initialization(Game game, X_Asset asset) {
        base.Initialization(game,asset);

        screenDimensions = new Vector2(Screen.width,Screen.height);

        // One target line per lane, at -0.75, 0 and 0.75 on X.
        asset.SetUpTargetLine(new Vector3(-TRACK_WIDTH, 0, 0),0,2);
        asset.SetUpTargetLine(new Vector3(0, 0, 0),0,2);
        asset.SetUpTargetLine(new Vector3(TRACK_WIDTH, 0, 0),0,2);
    }

    public override void StartControls() {
        game.controls.cameras.ChangeCamera(CameraType.PlayerThirdPerson);
        asset._animation.PlayAnimation("run");
        trackXPosition = asset.transform.position.x;
        running = true;
        // Resetting track puts the runner in the lane at the X just captured.
        track = 0;
    }

    public override void StopControls() {
        game.controls.cameras.ChangeCamera(CameraType.World);
        asset._animation.PlayAnimation("idle");
        running = false;
    }

    public override bool CheckControls() {
        // Controls count as usable only while running is set, on top of the base checks.
        return base.CheckControls() && running;
    }

    public override void ControlsPlaymode() {
        Run();
        Steps();
    }

    private void Run()
    {
        // The 180° yaw is forced every tick, and Step depends on it: with this yaw its local-space
        // Translate moves in the opposite world X direction.
        asset.transform.rotation = Quaternion.Euler(0,180,0);
        // Z advances by SPEED per call, not scaled by Time.deltaTime; X is rebuilt from the lane,
        // e.g. trackXPosition 2 and track -1 give 1.25.
        asset.transform.position = new Vector3(
            trackXPosition + TRACK_WIDTH * track, 
            asset.transform.position.y,
            asset.transform.position.z + SPEED);
    }

    protected void Jump()
    {
        print("jump");
    }

    protected void GoLeft() {
        Step(-1);
    }

    protected void GoRight() {
        Step(1);
    }

    protected virtual void Steps() {
        if (game.switchMouseTouch.useMouse)
        {
            if (Input.GetKeyDown("left"))
            {
                GoLeft();
            }

            if (Input.GetKeyDown("right"))
            {
                GoRight();
            }

            // GetKey fires every frame while Up is held, unlike the lane keys, which fire once per
            // press through GetKeyDown.
            if (Input.GetKey(KeyCode.UpArrow))
            {
                Jump();
            }

        } else
        {
            int numOfTouches = Input.touchCount;
            for (int i = 0; i < numOfTouches; i++)
            {
                Touch touch = Input.GetTouch(i);
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        // Any touch that begins resets the swipe origin, even when several fingers
                        // are down.
                        swipeStartX = touch.position.x;
                        break;
                    case TouchPhase.Moved:
                        // Swipes count only with exactly one finger on screen.
                        if (numOfTouches == 1 )
                        {
                            // The threshold is a fifth of the screen width, e.g. 216 px on a 1080
                            // px screen. Resetting the origin after each step lets one long drag
                            // change lanes more than once.
                            if (touch.position.x - swipeStartX > Screen.width/SWIPE_DISTANCE)
                            {
                                GoRight();
                                swipeStartX = touch.position.x;
                            }
                            else if (touch.position.x - swipeStartX < -Screen.width / SWIPE_DISTANCE)
                            {
                                GoLeft();
                                swipeStartX = touch.position.x;
                            }
                        }
                        break;
                }
            }
        }
    }

    private void Step(int direction)
    {
        // With Run's 180° yaw, local +X is world -X, so this move matches track--. Left is allowed
        // from lanes 0 and 1 only and right from -1 and 0 only; the next Run then rebuilds X from
        // track.
        if (direction < 0 && track >= 0)
        {
            asset.transform.Translate(TRACK_WIDTH, 0, 0);
            track--;
        }

        if (direction > 0 && track <= 0)
        {
            asset.transform.Translate(-TRACK_WIDTH, 0, 0);
            track++;
        }
    }
}
