/*
 * Checks that a PanCamera keeps the pressed ground point under the mouse as the pointer moves with
 * the button held. The camera is tilted 45 degrees, and the camera position is set from Lua.
 * Setting canMove to false stops the panning.
 */
using LuaInterface;
using UnityEngine;
using Xunit;

public class PanCameraTests
{
    /// <summary>
    /// Intersects the ray through the mouse with the plane y = 0. The distance along the ray is
    /// −origin.y / direction.y; from y 10 with direction.y about −0.707, that is about 14.1.
    /// </summary>
    static Vector3 GroundUnderPointer()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        return ray.origin + ray.direction * (-ray.origin.y / ray.direction.y);
    }

    [Fact]
    public void DraggingPansTheCameraOverTheGround()
    {
        LuaState lua = Host.Start();
        GameObject camera = new GameObject("Main Camera", typeof(Camera));
        camera.transform.eulerAngles = new Vector3(45, 0, 0);
        lua["panCamera"] = camera.AddComponent<PanCamera>();
        lua.DoString("panCamera:SetCameraPosition({x = 0, y = 10, z = -10})");
        Assert.Equal(new Vector3(0, 10, -10), camera.transform.position);

        Input.mousePosition = new Vector3(640, 360, 0);
        Input.SetMouseButton(0, true);
        // One frame with the button down records the press before the pointer moves.
        Host.Frames(1);
        Vector3 pressed = GroundUnderPointer();
        Input.mousePosition = new Vector3(740, 360, 0);
        Host.Frames(2);
        // Moving the pointer 100 pixels right pans the camera left, so the pressed ground point
        // stays under the pointer.
        Assert.True(camera.transform.position.x < -1);
        Assert.Equal(0f, (GroundUnderPointer() - pressed).magnitude, 3);
        // The ray that Lua reads starts at the camera height 10 and points down.
        Assert.Equal(new object[] { 10.0, true }, lua.DoString("local r = panCamera.ray return r.origin.y, r.direction.y < 0"));

        Vector3 before = camera.transform.position;
        lua.DoString("panCamera.canMove = false");
        Input.mousePosition = new Vector3(900, 200, 0);
        Host.Frames(2);
        Assert.Equal(before, camera.transform.position);
        // canMove accepts only a boolean.
        Assert.Equal(false, lua.DoString("return pcall(function() panCamera.canMove = 1 end)")[0]);
    }
}
