/*
 * Static state shared for saving: the storage device, file and container names, and data to save
 * or loaded.
 */
using EasyStorage;
namespace blocky
{
    public class Global
    {
        public static ISaveDevice SaveDevice;
        public static string userFileName = "Highscores";
        public static string sharedFileName = "Highscores";
        public static string containerName = "Blocky";
        public static SaveGameData saveData;
        public static SaveGameData loadData;
    }
}
