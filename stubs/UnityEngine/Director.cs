// Stands in for UnityEngine.Experimental.Director (Unity 5's base of Animator; the scripts only import the namespace).
namespace UnityEngine.Experimental.Director
{
    public class DirectorPlayer : Behaviour { }
}
