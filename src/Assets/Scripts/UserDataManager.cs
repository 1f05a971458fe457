/*
 * Reads and writes one whole byte file, named by itsFileName, in the persistent data folder.
 * Reading gives null when the file is absent. Writing creates the folder first and replaces any
 * existing file.
 */
using System.IO;

using UnityEngine;

public class UserDataManager : MonoBehaviour
{
    [SerializeField]
    private string itsFileName;

    string FilePath() { return Path.Combine(Application.persistentDataPath, itsFileName); }

    //저장된 데이터가 없으면 null
    public byte[] ReadBytes()
    {
        return File.Exists(FilePath()) ? File.ReadAllBytes(FilePath()) : null;
    }

    public void WriteBytes(byte[] theData)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllBytes(FilePath(), theData);
    }
}
