// Stand-in for Unity's UnityEngine.UI.CanvasScaler (the reference resolution the scripts read).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800f, 600f);
    }
}
