/*
 * While the left button is held and canMove is set, each physics step moves Camera.main by the
 * pressed ground point minus the one now under the pointer. This is Camera.main, not this object's
 * transform, which is what SetCameraPosition moves. A ray that does not point down is skipped.
 */
using UnityEngine;

/// <summary>
/// 拖动平移主相机: dragging keeps the ground point (y = 0) under the pointer.
/// </summary>
public class PanCamera : MonoBehaviour
{
    public Ray ray;
    public bool canMove = true;

    private bool dragging;
    private Vector3 dragPoint;

    public void FixedUpdate()
    {
        if (!canMove || !Input.GetMouseButton(0))
        {
            dragging = false;
            return;
        }
        Camera cam = Camera.main;
        ray = cam.ScreenPointToRay(Input.mousePosition);
        if (ray.direction.y >= 0)
            return;
        // t = -origin.y / direction.y reaches y = 0: origin y 10 and direction y -0.5 give t 20.
        Vector3 point = ray.origin + ray.direction * (-ray.origin.y / ray.direction.y);
        if (!dragging)
        {
            // The ground point pressed on.
            dragging = true;
            dragPoint = point;
            return;
        }
        cam.transform.position += dragPoint - point;
    }

    public void SetCameraPosition(Vector3 newCamraPos)
    {
        transform.position = newCamraPos;
    }
}
