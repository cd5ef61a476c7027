// Stand-in for EasyTouch (HedgehogTeam.EasyTouch): the scripts only switch this control on and off.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class QuickEnterOverExist : MonoBehaviour { }
}
