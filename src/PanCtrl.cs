/*
 * Turns touch drags into a steering-wheel angle. A touch that begins over this collider grabs the
 * wheel; while it is held, each frame adds the signed angle that finger sweeps around the wheel's
 * screen centre, clamped to plus or minus GameData.maxControlSteer. On release the angle eases
 * back to 0 at backSpeed degrees per second. The sprite is at 0.6 alpha when idle and fully opaque
 * while grabbed.
 */
using UnityEngine;

public class PanCtrl : MonoBehaviour {
    public float angle;
    private float nowAngle;
    private Vector2 panCenter, cPoint, sPoint;
    int touchIndex = -1;

    public Camera UIcamera;
    bool isTouch;
    int fId;
    Touch nowTouch;

    public float backSpeed = 50f;

    tk2dSprite sprite;

    // Use this for initialization
    void Start()
    {
        // Computed once here; all later angles are measured around this screen point.
        Vector3 pos = UIcamera.WorldToScreenPoint(transform.position);
        panCenter.Set(pos.x, pos.y);
        sprite = GetComponent<tk2dSprite>();
        sprite.color = new Color(1, 1, 1, 0.6f);
    }

    void Update()
    {
        if (!isTouch)
        {
            bool onWheel = false;
            RaycastHit hit;
            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch myTouch = Input.GetTouch(i);
                Ray ray = UIcamera.ScreenPointToRay(myTouch.position);
                onWheel = collider.Raycast(ray, out hit, 100000000f);
                // Only a touch in the Began phase over the collider grabs the wheel; a finger that
                // slides onto it is ignored.
                if (onWheel && myTouch.phase == TouchPhase.Began)
                {
                    isTouch = true;
                    sprite.color = new Color(1, 1, 1, 1);
                    fId = myTouch.fingerId;
                    nowTouch = myTouch;
                    touchIndex = i;
                    cPoint.Set(nowTouch.position.x, nowTouch.position.y);
                    cPoint = cPoint - panCenter;
                    // Both points are relative to the centre, and sPoint starts equal to cPoint,
                    // so the first held frame sweeps zero degrees.
                    sPoint = cPoint;
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch t = Input.GetTouch(i);
                // The Ended or Canceled phase of the grabbing finger releases the wheel.
                if ((t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) && t.fingerId == fId)
                {
                    isTouch = false;
                    sprite.color = new Color(1, 1, 1, 0.6f);
                    break;
                }
            }
        }


        if (isTouch)
        {
            foreach (Touch t in Input.touches)
            {
                if (t.fingerId == fId)
                {
                    cPoint = t.position;
                }
            }
            cPoint = (cPoint - panCenter);
            int sign = 0;
            // The sign comes from the cross product of the previous and current points, which holds
            // on both sides of the centre. The step size is the unsigned angle between them.
            if (Vector3.Cross(sPoint, cPoint).z > 0)
            {
                sign = 1;
            }
            else
            {
                sign = -1;
            }
            nowAngle = sign * Vector2.Angle(cPoint, sPoint);
            angle = angle + nowAngle;
            nowAngle = 0;
            sPoint = cPoint;
            // For example, with a limit of 90, an angle of 85 plus a 10-degree sweep gives 95,
            // which is clamped to 90.
            if (angle > GameData.maxControlSteer)
            {
                angle = GameData.maxControlSteer;
            }
            if (angle < -GameData.maxControlSteer)
            {
                angle = -GameData.maxControlSteer;
            }
            transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, angle));
        }
        else
        {
            // With backSpeed 50, a wheel at 30 degrees takes 0.6 s to return to 0.
            angle = Mathf.MoveTowards(angle, 0, backSpeed * Time.deltaTime);
            transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, angle));
        }
    }
}
