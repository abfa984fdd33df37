// Stand-in for starFxController, the star effect on the result screens: showing it does nothing.
using UnityEngine;

public class starFxController : MonoBehaviour
{
    public void StartShow() { }
}
