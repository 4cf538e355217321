// Small working replacement for the outside EasyStorage save-device library, which NuGet does not
// serve. It keeps real files: one folder per container under RootDirectory. The device is ready
// once PromptForDevice has been called; there is no selector to cancel and nothing to remove.
using System;
using System.IO;
using Microsoft.Xna.Framework;

namespace EasyStorage
{
    public delegate void FileAction(Stream stream);

    public enum Language
    {
        English
    }

    public enum SaveDeviceEventResponse
    {
        Nothing,
        Prompt,
        Force
    }

    public class SaveDeviceEventArgs : EventArgs
    {
        public SaveDeviceEventResponse Response { get; set; }
    }

    public class FileActionCompletedEventArgs : EventArgs
    {
    }

    public static class EasyStorageSettings
    {
        // There are no device-selector texts to translate, so the choice is not kept.
        public static void SetSupportedLanguages(params Language[] languages)
        {
        }
    }

    public interface ISaveDevice
    {
        bool IsReady { get; }
        void Save(string containerName, string fileName, FileAction saveAction);
        void Load(string containerName, string fileName, FileAction loadAction);
        void Delete(string containerName, string fileName);
        bool FileExists(string containerName, string fileName);
    }

    public interface IAsyncSaveDevice : ISaveDevice
    {
    }

    public class SharedSaveDevice : IGameComponent, IAsyncSaveDevice
    {
        // Where the containers are kept: a folder in the user's home by default, which a test may
        // point elsewhere.
        public static string RootDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "EasyStorage");

        public event EventHandler<SaveDeviceEventArgs> DeviceSelectorCanceled;
        public event EventHandler<SaveDeviceEventArgs> DeviceDisconnected;

        public bool IsReady { get; private set; }

        public void Initialize()
        {
        }

        public void PromptForDevice()
        {
            IsReady = true;
        }

        public void Save(string containerName, string fileName, FileAction saveAction)
        {
            Directory.CreateDirectory(Path.Combine(RootDirectory, containerName));
            using (FileStream stream = File.Create(PathOf(containerName, fileName)))
            {
                saveAction(stream);
            }
        }

        public void Load(string containerName, string fileName, FileAction loadAction)
        {
            using (FileStream stream = File.OpenRead(PathOf(containerName, fileName)))
            {
                loadAction(stream);
            }
        }

        public void Delete(string containerName, string fileName)
        {
            File.Delete(PathOf(containerName, fileName));
        }

        public bool FileExists(string containerName, string fileName)
        {
            return File.Exists(PathOf(containerName, fileName));
        }

        private static string PathOf(string containerName, string fileName)
        {
            return Path.Combine(RootDirectory, containerName, fileName);
        }
    }
}
