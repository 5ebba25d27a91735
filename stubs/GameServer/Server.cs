// Stand-in for the game server: a plain HTTP server on this machine that answers the client's
// protocol as HttpManagerBase and ChannelLoginController speak it (bodies of length-prefixed
// messages, Base128 with field number 0, sent with POST; as a real server, it reads a body on POST
// only), read and written with the client's own DataModelSerializer. It answers from a data file
// (GameData.json: the server list, the device's account, the player's city, the game configuration
// and the names the login suggests), gives a language's base texts from the configuration's, stores
// what the client sends that the player record holds, and applies no game rules: every other action
// answers success with its empty response. The chat server's stand-in answers on its own path
// (Chat.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using com.zenmera.ralrorex;
using com.zenmera.ralrorexserver.proto.chat;
using config;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using ProtoBuf;
using rpc;
using view;

namespace GameServer
{
    /// <summary>
    /// What the data file holds.
    /// </summary>
    public class GameData
    {
        public List<PBViewServer> servers = new List<PBViewServer>();
        public List<PBViewTimeZone> timezones = new List<PBViewTimeZone>();
        public PBViewUserAccount account;
        /// <summary>The chat's settings, given at the chat login.</summary>
        public PBChatLoginMessage.PBLoginConf chat;
        public PBViewUser city;
        public PBConf conf;
        public List<userconfigs.PBActivityConf> activityConfs = new List<userconfigs.PBActivityConf>();
        public List<userconfigs.PBMojoConf> mojoConfs = new List<userconfigs.PBMojoConf>();
        /// <summary>The names the login suggests for the name dialog.</summary>
        public List<string> names = new List<string>();
    }

    public partial class Server : IDisposable
    {
        static readonly DataModelSerializer serializer = new DataModelSerializer();
        static readonly ConfigSerializer configSerializer = new ConfigSerializer();
        static readonly JsonSerializerSettings readSettings = new JsonSerializerSettings { ContractResolver = new ProtoMembersOnly() };
        static readonly JsonSerializerSettings printSettings = new JsonSerializerSettings
        {
            ContractResolver = new ProtoMembersOnly(),
            NullValueHandling = NullValueHandling.Ignore,
        };

        readonly HttpListener listener = new HttpListener();

        public readonly string Url;
        /// <summary>The chat server's address, which the login names: the path chat/ of Url.</summary>
        public readonly string ChatUrl;
        public readonly PBChatLoginMessage.PBLoginConf ChatConf;
        /// <summary>The servers of the server list; each is given this stand-in's URL.</summary>
        public readonly List<PBViewServer> Servers;
        public readonly List<PBViewTimeZone> TimeZones;
        /// <summary>The player record: the device's account and the player's city.</summary>
        public readonly PBViewUserAccount Account;
        public readonly PBViewUser City;
        public readonly PBConf Conf;
        /// <summary>The activities the server runs and the diamonds' prices, given with the player.</summary>
        public readonly List<userconfigs.PBActivityConf> ActivityConfs;
        public readonly List<userconfigs.PBMojoConf> MojoConfs;
        /// <summary>The names the login suggests.</summary>
        public readonly List<string> Names;

        /// <summary>What came in, in order: each PBGetServerListMessage2, each PBBaseMessage request and each PBChatBaseMessage. Lock it to read.</summary>
        public readonly List<object> Received = new List<object>();
        /// <summary>Each line printed, in order. Lock Received to read.</summary>
        public readonly List<string> Lines = new List<string>();
        /// <summary>Called with (request, reply) once the reply is built and before it is sent.</summary>
        public Action<PBBaseMessage, PBBaseMessage> Answering;

        public Server(string url, string dataFile = null)
        {
            Url = url;
            ChatUrl = url + "chat/";
            if (dataFile == null) dataFile = Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "GameData.json");
            GameData data = JsonConvert.DeserializeObject<GameData>(File.ReadAllText(dataFile), readSettings);
            Servers = data.servers;
            TimeZones = data.timezones;
            Account = data.account;
            ChatConf = data.chat;
            City = data.city;
            Conf = data.conf;
            ActivityConfs = data.activityConfs;
            MojoConfs = data.mojoConfs;
            Names = data.names;
            foreach (PBViewServer server in Servers) server.url = url;
            listener.Prefixes.Add(url);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "GameServer" }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        public void Dispose()
        {
            Stop();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                try
                {
                    Stream body = context.Request.HttpMethod == "POST" ? context.Request.InputStream : Stream.Null;
                    byte[] answer = context.Request.Url.AbsolutePath == new Uri(ChatUrl).AbsolutePath ? AnswerChat(body) : Answer(body);
                    string encodings = context.Request.Headers["Accept-Encoding"] ?? string.Empty;
                    if (encodings.Contains("gzip"))
                    {
                        using (MemoryStream packed = new MemoryStream())
                        {
                            using (GZipStream gzip = new GZipStream(packed, CompressionMode.Compress)) gzip.Write(answer, 0, answer.Length);
                            answer = packed.ToArray();
                        }
                        context.Response.AddHeader("Content-Encoding", "gzip");
                    }
                    context.Response.ContentType = "application/octet-stream";
                    context.Response.ContentLength64 = answer.Length;
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                }
                catch (Exception e)
                {
                    Print("error: " + e);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        byte[] Answer(Stream body)
        {
            MemoryStream input = new MemoryStream();
            body.CopyTo(input);
            input.Position = 0;
            MemoryStream output = new MemoryStream();
            if (IsServerListRequest(input.ToArray()))
            {
                PBGetServerListMessage2 request = (PBGetServerListMessage2)serializer.DeserializeWithLengthPrefix(input, null, typeof(PBGetServerListMessage2), PrefixStyle.Base128, 0);
                Receive(request, "GetServerList2 " + Json(request));
                PBGetServerListMessage2 reply = new PBGetServerListMessage2 { commonResponse = new PBCommonResponse { success = true }, response = new PBGetServerListMessage2.PBResponse() };
                reply.response.account = Account;
                reply.response.servers.AddRange(Servers);
                reply.response.timezones.AddRange(TimeZones);
                reply.response.suggestServerIdInt = Servers[0].serverId;
                reply.response.lastServerIds.Add(Account.lastServerId);
                reply.response.userServers.Add(UserServer());
                reply.response.basechecksum = string.Empty;
                reply.response.pchecksum = string.Empty;
                serializer.SerializeWithLengthPrefix(output, reply, typeof(PBGetServerListMessage2), PrefixStyle.Base128, 0);
            }
            else
            {
                foreach (PBBaseMessage request in serializer.DeserializeItems<PBBaseMessage>(input, PrefixStyle.Base128, 0).ToList())
                {
                    PropertyInfo property = SubMessage(request.action);
                    object sent = property == null ? null : property.GetValue(request);
                    Receive(request, request.action + " " + Json(sent));
                    PBBaseMessage reply = new PBBaseMessage { action = request.action };
                    if (property != null) Reply(request, reply, property);
                    if (Answering != null) Answering(request, reply);
                    serializer.SerializeWithLengthPrefix(output, reply, typeof(PBBaseMessage), PrefixStyle.Base128, 0);
                }
            }
            return output.ToArray();
        }

        /// <summary>
        /// The server list request is a PBGetServerListMessage2 on its own, whose first field is
        /// the commonRequest message (field 1, length-delimited: tag byte 0x0A); a PBBaseMessage
        /// starts with its action (field 1, varint: tag byte 0x08).
        /// </summary>
        static bool IsServerListRequest(byte[] body)
        {
            int i = 0;
            while (i < body.Length && (body[i] & 0x80) != 0) i++;
            return i + 1 < body.Length && body[i + 1] == 0x0A;
        }

        /// <summary>
        /// The property of PBBaseMessage that carries an action, found as the client finds it: the
        /// action's name with its first letter lowered, then as it is. Null for an action with none.
        /// </summary>
        static PropertyInfo SubMessage(PBBaseMessage.Action action)
        {
            string name = action.ToString();
            return typeof(PBBaseMessage).GetProperty(name.Substring(0, 1).ToLower() + name.Substring(1)) ?? typeof(PBBaseMessage).GetProperty(name);
        }

        /// <summary>
        /// Sets on the reply the sub-message named after the action, with commonResponse (success)
        /// and an empty response; stores what the player record holds, and gives the player, the
        /// configuration and the account back where the client asks for them.
        /// </summary>
        void Reply(PBBaseMessage request, PBBaseMessage reply, PropertyInfo property)
        {
            object message = Activator.CreateInstance(property.PropertyType);
            PBCommonResponse common = new PBCommonResponse { success = true };
            property.PropertyType.GetProperty("commonResponse").SetValue(message, common);
            PropertyInfo responseProperty = property.PropertyType.GetProperty("response");
            if (responseProperty != null) responseProperty.SetValue(message, Activator.CreateInstance(responseProperty.PropertyType));
            property.SetValue(reply, message);

            switch (request.action)
            {
                case PBBaseMessage.Action.GetServerList:
                    PBGetServerListMessage.PBRequest list = request.getServerList.request;
                    if (!string.IsNullOrEmpty(list.email)) StoreEmail(list.email);
                    if (!string.IsNullOrEmpty(list.password)) Account.password = list.password;
                    PBGetServerListMessage.PBResponse servers = reply.getServerList.response;
                    servers.account = Account;
                    servers.servers.AddRange(Servers);
                    servers.timezones.AddRange(TimeZones);
                    servers.suggestServerIdInt = Servers[0].serverId;
                    servers.lastServerIds.Add(Account.lastServerId);
                    servers.userServers.Add(UserServer());
                    break;
                case PBBaseMessage.Action.Login:
                    Account.lastServerId = request.login.request.serverId;
                    reply.login.response.token = Guid.NewGuid().ToString("N");
                    lock (tokens) tokens.Add(reply.login.response.token);
                    reply.login.response.name.AddRange(Names);
                    GivePlayer(common);
                    break;
                case PBBaseMessage.Action.Register:
                    StoreEmail(request.register.request.email);
                    Account.password = request.register.request.newPassword;
                    Account.reg_finished = true;
                    City.userInfo.reg_finished = true;
                    GivePlayer(common);
                    break;
                case PBBaseMessage.Action.ChangePassword:
                    StoreEmail(request.changePassword.request.email);
                    Account.password = request.changePassword.request.password;
                    break;
                case PBBaseMessage.Action.bindEmail:
                    StoreEmail(request.bindEmail.request.email);
                    break;
                case PBBaseMessage.Action.SetName:
                    City.userInfo.name = request.setName.request.name;
                    reply.setName.response.name = City.userInfo.name;
                    break;
                case PBBaseMessage.Action.SetNameUseMojo:
                    City.userInfo.name = request.setNameUseMojo.request.name;
                    break;
                case PBBaseMessage.Action.GetConf:
                    common.conf = ConfBytes(Conf);
                    break;
                case PBBaseMessage.Action.getLanguageBaseConf:
                    reply.getLanguageBaseConf.response.conf = LanguageBaseBytes(request.getLanguageBaseConf.request.l10key);
                    break;
            }
        }

        void StoreEmail(string email)
        {
            Account.email = email;
            City.userInfo.email = email;
        }

        /// <summary>The player and the configuration inline (confSize 0), and the chat server.</summary>
        void GivePlayer(PBCommonResponse common)
        {
            common.chatServer = ChatUrl;
            common.city = City;
            common.conf = ConfBytes(Conf);
            common.confSize = 0;
            // The activities the server runs and the diamonds' prices come with the player.
            common.hasActConf = true;
            common.activityConfs.AddRange(ActivityConfs);
            common.hasMojoConf = true;
            common.mojoConfs.AddRange(MojoConfs);
        }

        /// <summary>A configuration as the client reads it (the game's, or a language's base texts).</summary>
        static byte[] ConfBytes(PBConf conf)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                configSerializer.Serialize(stream, conf);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// A language's base texts as the client stores them: a PBConf whose strExtraConf holds each
        /// text of the configuration that has a value in that language, with that value only.
        /// </summary>
        byte[] LanguageBaseBytes(int l10nKey)
        {
            PBConf language = new PBConf();
            foreach (PBConfStringExtraConf text in Conf.strExtraConf)
            {
                List<PBConfStringExtraConf.PBConfExtraMsg> values = text.msg.Where(m => m.l10nKey == l10nKey).ToList();
                if (values.Count > 0) language.strExtraConf.Add(new PBConfStringExtraConf { key = text.key, msg = values });
            }
            return ConfBytes(language);
        }

        /// <summary>The player's city on the account's last server.</summary>
        PBViewUserServerInfo UserServer()
        {
            return new PBViewUserServerInfo { serverIdInt = Account.lastServerId, userName = City.userInfo.name, level = City.level.ToString(), email = Account.email };
        }

        void Receive(object request, string line)
        {
            lock (Received) Received.Add(request);
            Print(line);
        }

        void Print(string line)
        {
            lock (Received) Lines.Add(line);
            Console.WriteLine(line);
        }

        static string Json(object value)
        {
            return JsonConvert.SerializeObject(value, printSettings);
        }

        /// <summary>
        /// Reads and writes only the [ProtoMember] properties of the protocol classes, not their
        /// xxxSpecified flags.
        /// </summary>
        class ProtoMembersOnly : DefaultContractResolver
        {
            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                IList<JsonProperty> properties = base.CreateProperties(type, memberSerialization);
                if (type.GetCustomAttribute<ProtoContractAttribute>() == null) return properties;
                return properties.Where(p => p.AttributeProvider.GetAttributes(typeof(ProtoMemberAttribute), true).Count > 0).ToList();
            }
        }
    }
}
