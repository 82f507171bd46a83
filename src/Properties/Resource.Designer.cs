using System.Drawing;
using System.Resources;

namespace RVD120RemoteControl.Properties
{
    // Ресурсы плагина из Resource.resx
    internal class Resource
    {
        static readonly ResourceManager resourceManager = new ResourceManager("RVD120RemoteControl.Properties.Resource", typeof(Resource).Assembly);

        internal static Bitmap icPlugin => (Bitmap)resourceManager.GetObject("icPlugin");  // Значок команды плагина
    }
}
