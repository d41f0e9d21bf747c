// Stand-ins for LuaFramework's Base and Manager (global namespace, as ManagerWrap names them).
using UnityEngine;

public class Base : MonoBehaviour
{
}

public class Manager : Base
{
}
