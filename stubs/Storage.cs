// Stand-in for the Xbox 360 storage devices (XNA 4.0 Microsoft.Xna.Framework.Storage), doing the
// real work with files: the one storage device is a folder under the user's local application
// data, and a container is a folder inside it.
using System;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        readonly string root;

        StorageDevice(string root) { this.root = root; }

        public bool IsConnected
        {
            get
            {
                try { Directory.CreateDirectory(root); return true; }
                catch (Exception) { return false; }
            }
        }

        public static IAsyncResult BeginShowSelector(AsyncCallback callback, object state)
        {
            // No selector is shown in this stub: the one folder-backed device comes back at once,
            // where XNA can show the Guide's device picker.
            string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "AvatarHexStackIt");
            return AsyncStandIn.Run(() => new StorageDevice(root), callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result) => AsyncStandIn.End<StorageDevice>(result);

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            return AsyncStandIn.Run(() => new StorageContainer(Directory.CreateDirectory(Path.Combine(root, displayName)).FullName), callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result) => AsyncStandIn.End<StorageContainer>(result);
    }

    public sealed class StorageContainer : IDisposable
    {
        readonly string folder;

        internal StorageContainer(string folder) { this.folder = folder; }

        public Stream CreateFile(string file) => File.Create(Path.Combine(folder, file));

        public Stream OpenFile(string file, FileMode fileMode) => File.Open(Path.Combine(folder, file), fileMode);

        public bool FileExists(string file) => File.Exists(Path.Combine(folder, file));

        public void Dispose() { }
    }
}
