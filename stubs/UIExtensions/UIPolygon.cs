// Stand-in for UnityEngine.UI.Extensions: UIPolygon (the stat graph), which holds its vertex distances.
namespace UnityEngine.UI.Extensions
{
    public class UIPolygon : MonoBehaviour
    {
        public float[] VerticesDistances = new float[8];
        public void UpdateGraph() { }
    }
}
