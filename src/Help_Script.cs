/*
 * Keeps state shared across scenes in static fields: the chosen level, lives, blocks left and the
 * high-score table. It also reads and writes that table to a binary file under the data folder.
 * Start sets the block total for the chosen level to match what Generation_Game builds.
 */
using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;

public class Help_Script : MonoBehaviour {
    public static int Select_Level;
    public static int Cnt_Hp;
    public static int Cnt_Blocks;
    /// <summary>
    /// Five slots, all zero until LoadRecords replaces the array. A loaded file may change the
    /// array's length, and the code that uses Records follows Records.Length.
    /// </summary>
    public static int[] Records = new int[5];
    static string FolderName = Application.dataPath + "/User_Data";
    static string FName = FolderName + "/save.arc";

    void Start()
    {
        switch (Select_Level)
        {
            case (1) : Cnt_Blocks = 50;
                break;
            case (2) : Cnt_Blocks = 34;
                break;
            case (3) : Cnt_Blocks = 40;
                break;
            case (4) : Cnt_Blocks = 22;
                break;
            case (5) : Cnt_Blocks = 34;
                break;
            case (6): Cnt_Blocks = 30;
                break;
        }
    }
        public static void SaveRecords()
    {
        if (!Directory.Exists(FolderName))
        {
            Directory.CreateDirectory(FolderName);
        }

        // The file is an int32 count followed by that many int32 scores, little-endian, so five
        // records take 24 bytes. File.Create overwrites any earlier file.
        using (FileStream file = File.Create(FName))
        using (BinaryWriter writer = new BinaryWriter(file))
        {
            writer.Write(Records.Length);
            for (int i = 0; i < Records.Length; i++)
            {
                writer.Write(Records[i]);
            }
        }
    }

    public static void LoadRecords()
    {
        if (File.Exists(FName))
        {
            using (FileStream file = File.OpenRead(FName))
            using (BinaryReader reader = new BinaryReader(file))
            {
                if (file.Length < 4)
                    return;
                int count = reader.ReadInt32();
                // The count must fit in the bytes after the header, so a 24-byte file allows at
                // most 5. A negative or too-large count leaves Records unchanged.
                if (count < 0 || count > (file.Length - 4) / 4)
                    return;
                int[] loaded = new int[count];
                for (int i = 0; i < count; i++)
                {
                    loaded[i] = reader.ReadInt32();
                }
                Records = loaded;
            }
        }
    }
}
