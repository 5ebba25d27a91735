/*
 * Reads and writes objects as binary files with BinaryFormatter, and both methods attach the same
 * VersionDeserializationBinder. Load returns null instead of throwing when the file is missing or
 * cannot be deserialized, and logs the cause. Save writes to a sibling .tmp file first and only
 * then replaces the target, so a failure during serialization leaves any existing file unchanged.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using LittleEmpire2.GameLogic.Storage;

namespace Assets.Scripts.Base.Util
{
    public static class SerializeUtils
    {
        public static T Load<T>(string fileName)
        where T : class, IUpgradable
        {
            if(File.Exists(fileName))
            {
                Stream openFileStream = null;
                try
                {
                    IFormatter formatter = new BinaryFormatter();
                    ((BinaryFormatter)formatter).Binder = new VersionDeserializationBinder();

                    openFileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                    // The cast throws InvalidCastException if the stored object is not a T, and
                    // the catch below turns that into a null result.
                    T t = (T)formatter.Deserialize(openFileStream);

                    return t;
                }
                catch(Exception ex)
                {
                    Logger.LogError("SerializeUtils.Load Exception: " + ex.Message + " " + ex.StackTrace);
                }
                finally
                {
                    // Closes the stream on both success and failure; the return inside the try
                    // still runs this first.
                    if(openFileStream != null)
                        openFileStream.Close();
                }
            }
            else
            {
                Logger.Log("SerializeUtils.Load file not exist:" + fileName);
            }
            return null;
        }
        public static void Save<T>(T item, string fileName)
        {
            IFormatter formatter = new BinaryFormatter();
            ((BinaryFormatter)formatter).Binder = new VersionDeserializationBinder();

            Stream saveFileStream = null;
            try
            {
                string tempFileName = fileName + ".tmp";
                saveFileStream = new FileStream(tempFileName, FileMode.Create, FileAccess.Write, FileShare.None);
                formatter.Serialize(saveFileStream, item);
                // Closing here releases the temp file before it is moved, and setting the variable
                // to null stops the finally block from closing it again.
                saveFileStream.Close();
                saveFileStream = null;
                // File.Move fails if the destination already exists, so the old file is deleted
                // first.
                if(File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                File.Move(tempFileName, fileName);
            }
            catch (Exception ex)
            {
                Logger.LogError("SerializeUtils.Save Exception: " + ex.Message + " " + ex.StackTrace);
            }
            finally
            {
                if (saveFileStream != null)
                    saveFileStream.Close();
            }
        }
    }
}
