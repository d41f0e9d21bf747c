/*
 * Each frame after the camera move, places this object at the root plus a smoothed copy of its
 * parent's offset from the root, turns it toward the main camera, and then shifts it by Y in world
 * up and by X along its own right axis. The offset follows the parent by a followSpeed fraction
 * per frame. Tween and TweenY animate X and Y in a straight line, and LateUpdate advances them.
 * Nothing happens until a root is set, a parent exists and a main camera is found. The parent and
 * camera are cached after they are first found, and SetRoot runs one update at once.
 */
using UnityEngine;
using DG.Tweening;

[ExecuteInEditMode]
public class Billboard3DUIFollow : MonoBehaviour
{
    [Range(0f, 1f)]
    public float followSpeed = 0.2f;

    private Vector2 tweenPos0 = Vector2.zero;
    private Vector2 tweenPos1 = Vector2.zero;
    private Vector3 lastDelta = Vector3.zero;

    public float X;
    public float Y;

    private float tweenTime;
    private float tweenElapse;

    private Transform transParent;

    #region root
    private Transform transRoot;

    public Transform TransRoot
    {
        set
        {
            transRoot = value;
        }
    }
    #endregion

    #region self
    private Transform selfTrans;

    private Transform camTrans;
    #endregion

    void Awake()
    {
        this.selfTrans = transform;
    }

    void LateUpdate()
    {
        if (transRoot == null)
        {
            return;
        }

        if (transParent == null)
        {
            transParent = selfTrans.parent == null ? null : selfTrans.parent;
            if (transParent == null)
            {
                return;
            }
            // Starting from the parent's current offset means the first frame does not jump.
            lastDelta = transParent.position - transRoot.position;
        }

        if (camTrans == null)
        {
            camTrans = Camera.main == null ? null : Camera.main.transform;
            if (camTrans == null)
            {
                return;
            }
        }

        // The two values are equal when idle. Both start at 0, so no tween runs until Tween resets
        // tweenElapse, and a tween of time 0 ends at once without dividing.
        if(tweenElapse != tweenTime)
        {
            tweenElapse += Time.deltaTime;
            if (tweenElapse > tweenTime)
            {
                tweenElapse = tweenTime;
            }
            var offset = Vector2.Lerp(tweenPos0, tweenPos1, tweenElapse / tweenTime);
            X = offset.x;
            Y = offset.y;
        }

        //坐标
        var followDelta = transParent.position - transRoot.position - lastDelta;
        // Closes a followSpeed fraction of the gap each frame. If the parent moved 10 units and
        // followSpeed is 0.2, the object moves 2 units this frame. At 1 it snaps to the parent,
        // and at 0 it keeps the first offset.
        lastDelta += followDelta * followSpeed;
        var destPos = transRoot.position + lastDelta;
        selfTrans.position = destPos;

        //注意camera的x轴方向，camera.y方向朝前
        var camRot = camTrans.eulerAngles;
        // Negating the pitch and adding half a turn of yaw turns the object to face back toward
        // the camera.
        camRot.x = -camRot.x;
        camRot.y += 180;
        selfTrans.eulerAngles = camRot;

        //偏移
        destPos = selfTrans.position;
        destPos.y += Y;
        // X is taken along the object's right axis after it has turned, so it moves sideways
        // relative to the view.
        destPos += selfTrans.right * X;
        selfTrans.position = destPos;
    }

    public void SetRoot(Transform root)
    {
        transRoot = root;
        LateUpdate();
    }

    public void TweenY(float y0, float y1, float t)
    {
        // Keeps the current X at both ends, so only Y moves.
        Tween(X, y0, X, y1, t);
    }

    public void Tween(float x0, float y0, float x1, float y1, float t)
    {
        Y = y0;
        X = x0;
        tweenPos0 = new Vector2(x0, y0);
        tweenPos1 = new Vector2(x1, y1);
        tweenTime = t;
        tweenElapse = 0f;
    }
}
