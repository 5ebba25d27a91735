/*
 * Checks whether a language is available on disk or in the packaged assets, and downloads a
 * language's base configuration from the server into the file path MultilanguageMgr gives for it.
 * A single lazily created instance is reached through Instance. The download writes the received
 * bytes before calling successCallback. Failures to read or save the response go to failCallback,
 * while exceptions thrown by successCallback itself are logged and swallowed.
 */
using LittleEmpire2.GameLogic.HttpMsgHandle;
using LittleEmpire2.GameLogic.HttpMsgSender;
using ProtoBuf.Meta;
using System;
using System.IO;
using config;
using rpc;

namespace LittleEmpire2.GameLogic.Language
{
    public class LanguageManager
    {

        static LanguageManager instance;

        private LanguageManager() { }

        /// <summary>
        /// The instance is created on first read; the private constructor makes this property the
        /// only way to obtain one.
        /// </summary>
        public static LanguageManager Instance
        {
            get
            {
                if(instance == null)
                {
                    instance = new LanguageManager();
                }

                return instance;
            }
        }

        /// <summary>
        /// 判断当前指定的语言文件是否存在（多语言配置）
        /// </summary>
        /// <param name="langID"></param>
        /// <returns></returns>
        public bool HasLanguageBaseFile(MultilanguageMgr.LanguageID langID )
        {
            // Only checks that a file exists at the language's base path; it does not read or
            // validate the contents.
            return System.IO.File.Exists(MultilanguageMgr.GetLanguageBaseFilePath(langID));
        }

        /// <summary>
        /// 本地资源库中是否存在该语言（配置、Icon等）
        /// </summary>
        /// <param name="langID"></param>
        /// <returns></returns>
        public bool HasLanguageResourceInPackage(MultilanguageMgr.LanguageID langID)
        {
            // Loads the language asset in order to test for it, so this check costs a load; a null
            // result means the language is not packaged.
            return MultilanguageMgr.TryToLoadLanguageAsset((int)langID) != null;
        }

        /// <summary>
        /// 从服务器获得给定语言的语言基础配置
        /// </summary>
        /// <param name="langID">要获取配置的语言</param>
        /// <param name="successCallback">下载该语言成功回调</param>
        /// <param name="failCallback">下载该语言失败回调</param>
        public void DownloadLanguageBase(MultilanguageMgr.LanguageID langID, Action<PBBaseMessage, PBBaseMessage> successCallback, Action<PBBaseMessage, PBBaseMessage> failCallback)
        {
            HttpLanguageSender.SendGetLanguageBaseConfMessage((int)langID, (req, resp) =>
            {

                try
                {
                    byte[] data = resp.getLanguageBaseConf.response.conf;

                    // File.WriteAllBytes does not create missing directories, so the directory is
                    // ensured first; the write replaces any existing file for that language.
                    MultilanguageMgr.EnsureLanguageDirectory();
                    File.WriteAllBytes(MultilanguageMgr.GetLanguageBaseFilePath(langID), data);

                    if(successCallback != null)
                    {
                        // This inner try keeps an exception from successCallback out of the outer
                        // catch. Without it, a failing callback would be reported as a failed
                        // download after the file had already been written.
                        try
                        {
                            successCallback(req, resp);
                        }
                        catch(Exception e)
                        {
                            Logger.LogWarning("Exception on success callback (ignored): " + e.Message + "\n" + e.StackTrace);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Reached when the response lacks the config, the directory cannot be made or
                    // the write fails. failCallback then gets the same request and response, and
                    // an exception it throws is not caught here.
                    Logger.LogWarning("Exception on save language conf: " + e.Message);

                    if (failCallback != null)
                    {
                        failCallback(req, resp);
                    }
                }
            }, (req, resp)=>
            {
                if(failCallback != null)
                {
                    failCallback(req, resp);
                }
            });
        }

        private PBConf DeserializeConfigBytes(byte[] bytes)
        {
            PBConf pConf = null;

            using (MemoryStream ms = new MemoryStream(bytes))
            {
                try
                {
                    // protobuf-net's TypeModel.Deserialize reads a PBConf from the stream, and any
                    // error is logged and turned into a null return. A null bytes array, however,
                    // throws from the MemoryStream constructor, outside this try.
                    pConf = (PBConf)CommonResponseHandle.configSerializer.Deserialize(ms, null, typeof(PBConf));
                }
                catch (Exception)
                {
                    Logger.LogError("Error on deserialize language configuration bytes.");
                    pConf = null;
                }
            }

            return pConf;
        }
    }
}
