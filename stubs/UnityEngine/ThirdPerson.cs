// Stand-in for Standard Assets' third-person character: plain behaviours; the scripts only switch them on and off.
namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : UnityEngine.MonoBehaviour { }
    public class ThirdPersonUserControl : UnityEngine.MonoBehaviour { }
}
