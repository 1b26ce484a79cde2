// Stand-in for the post-processing package (UnityEngine.PostProcessing): its profile asset and
// GraphicsUtils.Destroy.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingProfile : ScriptableObject { }

    public static class GraphicsUtils
    {
        public static void Destroy(Object obj) => Engine.DestroyNow(obj);
    }
}
