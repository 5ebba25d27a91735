using System.IO;
using System.Linq;
using com.zenmera.ralrorex;
using ProtoBuf;
using rpc;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void BatchOfTwoRequestsComesBackWithBothActionsAndPayloads()
        {
            var sell = new PBBaseMessage
            {
                action = PBBaseMessage.Action.itemSell,
                itemSell = new PBItemSellMessage
                {
                    commonRequest = new PBCommonRequest { messageId = 7, token = "session" },
                    request = new PBItemSellMessage.PBRequest { gid = 1203, count = 3, userItemId = 90000000001L },
                },
            };
            var login = new PBBaseMessage
            {
                action = PBBaseMessage.Action.Login,
                login = new PBLoginMessage { request = new PBLoginMessage.PBRequest { id = -5, email = "a@b.c", serverId = 2 } },
            };
            var serializer = new DataModelSerializer();

            // As HttpManagerBase does with a batch: one Base128 length prefix per message, field 0.
            var stream = new MemoryStream();
            foreach (PBBaseMessage message in new[] { sell, login })
            {
                serializer.SerializeWithLengthPrefix(stream, message, typeof(PBBaseMessage), PrefixStyle.Base128, 0);
            }
            stream.Position = 0;
            var back = serializer.DeserializeItems<PBBaseMessage>(stream, PrefixStyle.Base128, 0).ToList();

            Assert.Equal(2, back.Count);
            Assert.Equal(PBBaseMessage.Action.itemSell, back[0].action);
            Assert.Null(back[0].login);
            Assert.Equal(7, back[0].itemSell.commonRequest.messageId);
            Assert.Equal("session", back[0].itemSell.commonRequest.token);
            Assert.Equal(1203, back[0].itemSell.request.gid);
            Assert.Equal(3, back[0].itemSell.request.count);
            Assert.Equal(90000000001L, back[0].itemSell.request.userItemId);
            Assert.Equal(PBBaseMessage.Action.Login, back[1].action);
            Assert.Null(back[1].itemSell);
            Assert.Equal(-5, back[1].login.request.id);
            Assert.Equal("a@b.c", back[1].login.request.email);
            Assert.Equal(2, back[1].login.request.serverId);
        }
    }
}
