using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using rpc;
using UnityEngine;
using view;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// The bag, item, equipment, gem, rune, glyph and artifact jobs, from the message a button
    /// sends to its frame (or the call its wrapper makes) through the sender, the server stand-in
    /// and the handler to what the client holds and which frame is open.
    /// </summary>
    public class EquipmentTests
    {
        const int ItemGid = 50000003;
        const int EquipGid = 30000001;
        const int GemGid = 55000001;
        const int BigGemGid = 55000002;
        const int RuneGid = 27000001;

        static GameClient Client { get { return GameClient.Shared; } }
        static GUIFrameMgr Frames { get { return App.Game.GUIFrameMgr; } }
        static DataSysUser User { get { return App.Game.DataSysMgr.DataSysUser; } }
        static DataSysItem Items { get { return (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM); } }

        public EquipmentTests()
        {
            Assert.NotNull(Client);
        }

        /// <summary>What the frames ask of their view (CallWapperFunction), recorded on the view.</summary>
        public class WrapperCalls : MonoBehaviour
        {
            public readonly List<string> Calls = new List<string>();
            public object Param;

            void OnSynthesisSuccess() { Calls.Add("OnSynthesisSuccess"); }
            void UpdateItem(PBViewEquip equip) { Calls.Add("UpdateItem"); Param = equip; }
            void EquipFragmentSynthesisSuccess(long id) { Calls.Add("EquipFragmentSynthesisSuccess"); Param = id; }
            void RefreshGlyphFragment(GlyphFragmentListItem item) { Calls.Add("RefreshGlyphFragment"); Param = item; }
        }

        static WrapperCalls Record(GameFrameID id)
        {
            return Frames.GetFrame((int)id).Root.AddComponent<WrapperCalls>();
        }

        // The program's internal classes, reached by name.
        static Type Internal(string name)
        {
            return typeof(GUIFrame).Assembly.GetType(name.Contains(".") ? name : "LittleEmpire2.GameLogic.UI." + name, true);
        }

        static object Get(string type, string name, object target = null)
        {
            return Internal(type).GetField(name).GetValue(target);
        }

        static void Set(string type, string name, object value, object target = null)
        {
            Internal(type).GetField(name).SetValue(target, value);
        }

        static object Call(string type, string method, object target, params object[] args)
        {
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            return Internal(type).GetMethod(method, all, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(target, args);
        }

        static void ItemSender(string method, params object[] args)
        {
            Call("LittleEmpire2.GameLogic.HttpMsgSender.HttpItemSender", method, null, args);
        }

        static GUIFrame Frame(GameFrameID id)
        {
            return Frames.GetFrame((int)id);
        }

        /// <summary>Edits the client's configuration and loads it again, as the login's handler does.</summary>
        static void Configure(Action<PBConf> edit)
        {
            edit(App.Game.ConfigureMgr.Cfg);
            App.Game.ConfigureMgr.InitGameConfig(App.Game.ConfigureMgr.Cfg);
        }

        static PBViewItem GiveItem(long id, int count)
        {
            User.ViewUser.items.RemoveAll(i => i.id == id);
            PBViewItem item = new PBViewItem { id = id, gid = ItemGid, count = count };
            User.ViewUser.items.Add(item);
            Items.ReBuildBagList();
            return item;
        }

        static PBViewEquip GiveEquip(long id, int level = 1)
        {
            User.ViewUser.equips.RemoveAll(e => e.id == id);
            PBViewEquip equip = new PBViewEquip { id = id, gid = EquipGid, level = level };
            User.ViewUser.equips.Add(equip);
            Items.UpdateEquip(equip);
            Items.ReBuildBagList();
            return equip;
        }

        static PBViewGem GiveGem(long id, int count)
        {
            User.ViewUser.gem.RemoveAll(g => g.id == id);
            PBViewGem gem = new PBViewGem { id = id, gid = GemGid, count = count };
            User.ViewUser.gem.Add(gem);
            return gem;
        }

        /// <summary>A reply's update with the given views in place (CommonResponseHandle applies it).</summary>
        static PBViewUpdate Update(Action<PBViewUpdate> fill)
        {
            PBViewUpdate update = new PBViewUpdate();
            fill(update);
            return update;
        }

        /// <summary>
        /// Does what a button does, with the server answering the action as answer says, and
        /// returns the last request of the action once the client handled the reply. missingView
        /// names a frame method that fails only for want of the frame's view, which is not in the
        /// project.
        /// </summary>
        static PBBaseMessage Run(PBBaseMessage.Action action, Action press, Action<PBBaseMessage, PBBaseMessage> answer = null, string missingView = null)
        {
            int mark = Client.ReceivedCount;
            int log = Client.Log.Count;
            Client.Server.Answering = (request, reply) => { if (answer != null && request.action == action) answer(request, reply); };
            try
            {
                press();
                PBBaseMessage sent = Client.WaitFor(action, mark);
                string[] errors = Client.Log.Skip(log).Where(line => line.Contains("xception") && (missingView == null || !line.Contains(missingView))).ToArray();
                Assert.True(errors.Length == 0, string.Join("\n", errors));
                return sent;
            }
            finally
            {
                Client.Server.Answering = null;
            }
        }

        static void Press(string name)
        {
            Client.Send(new GUIMsg(name));
        }

        /// <summary>
        /// A part of a view that is not in the project, made in the test: each of its object and
        /// widget fields gets an object of its own under the part.
        /// </summary>
        static T ViewPart<T>(string name) where T : MonoBehaviour
        {
            T part = new GameObject(name).AddComponent<T>();
            foreach (FieldInfo field in typeof(T).GetFields().Where(f => f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType)))
            {
                GameObject child = new GameObject(field.Name);
                child.transform.parent = part.transform;
                field.SetValue(part, field.FieldType == typeof(GameObject) ? (object)child : child.AddComponent(field.FieldType));
            }
            return part;
        }

        /// <summary>The player's hero as a reply gives it back, changed.</summary>
        static PBViewHero Changed(PBViewHero hero, Action<PBViewHero> change)
        {
            PBViewHero copy = ProtoBuf.Serializer.DeepClone(hero);
            change(copy);
            return copy;
        }

        /// <summary>Puts the player's hero back as it was before the test's reply.</summary>
        static void PutBack(PBViewHero hero)
        {
            User.ViewUser.heroes[User.ViewUser.heroes.FindIndex(h => h.id == hero.id)] = hero;
            ((DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR)).UpdateHero(hero);
        }

        static void Close(GameFrameID id)
        {
            Frames.DeActive((int)id, false);
        }

        // The bag and items

        [Fact]
        public void BagOpensOnItsItemTabAndCloses()
        {
            Set("BagFrame", "currentFilter", Enum.ToObject(Internal("BagFrame+EBagFilterType"), 2));
            Press("ButtonInventroyMsg");
            Assert.True(Frames.IsActive((int)GameFrameID.BagFrame));

            Press("CloseBag");

            Assert.False(Frames.IsActive((int)GameFrameID.BagFrame));
            Assert.Equal("eItem", Get("BagFrame", "currentFilter").ToString());
        }

        [Fact]
        public void BagTabShowsItsKindOfEntriesInRowsOfFour()
        {
            User.ViewUser.gem.Clear();
            GiveGem(406, 7);
            Press("ButtonInventroyMsg");
            GameObject view = Frame(GameFrameID.BagFrame).Root;
            BagFrameWrapper bag = view.GetComponent<BagFrameWrapper>();
            Assert.True(bag.UpButtons[0].activeSelf);

            // As the gem tab's tap does.
            bag.OnClickFilterButton(2);
            Func<BagListItemContainer> row = () => view.transform.Find("List/Grid/item0").GetComponent<BagListItemContainer>();
            Func<LotteryItem> cell = () => row().Items[0].GetComponent<BagItem>().lotteryItem;
            Client.RunUntil(() => cell().Icon.spriteName == "gem_1" && row().Items[0].activeSelf);

            Assert.Equal(BagFrame.EBagFilterType.eGem, BagFrame.currentFilter);
            Assert.True(bag.UpButtons[2].activeSelf);
            Assert.False(bag.UpButtons[0].activeSelf);
            Assert.Equal("7", cell().NumText.text);
            Assert.False(row().Items[1].activeSelf);
            Assert.Null(view.transform.Find("List/Grid/item1"));
            Press("CloseBag");
        }

        [Fact]
        public void SortBagSendsTheSortType()
        {
            // As BagFrameWrapper.ResortBag does while the items show.
            PBBaseMessage sent = Run(PBBaseMessage.Action.ACT_RESORT_BAG, () => Client.Send(new QuickParamMsg("SortBag") { _int = 1 }));

            Assert.Equal(1, sent.ACT_RESORT_BAG.request.type);
        }

        [Fact]
        public void UseAnItemSendsOneAndTheBagHoldsWhatIsLeft()
        {
            PBViewItem item = GiveItem(201, 2);
            Press("ButtonInventroyMsg");

            // As the bag item's use button does (BagFrameWrapper.UseItem).
            PBBaseMessage sent = Run(PBBaseMessage.Action.itemUse, () => Call("BagFrame", "BagUseItem", null, item),
                (request, reply) => reply.itemUse.commonResponse.update = Update(u => u.items.Add(new PBViewItem { id = 201, gid = ItemGid, count = 1 })));

            Assert.Equal(201, sent.itemUse.request.userItemId);
            Assert.Equal(1, sent.itemUse.request.count);
            Assert.Equal(1, User.ViewUser.items.Find(i => i.id == 201).count);
            Press("CloseBag");
        }

        [Fact]
        public void SellASingleItemSendsItAtOnceAndSeveralAskTheCount()
        {
            PBViewItem one = GiveItem(202, 1);
            PBBaseMessage sent = Run(PBBaseMessage.Action.itemSell, () => Call("BagFrame", "BagSellItem", null, one));
            Assert.Equal(202, sent.itemSell.request.userItemId);
            Assert.Equal(1, sent.itemSell.request.count);

            PBViewItem several = GiveItem(203, 3);
            Call("BagFrame", "BagSellItem", null, several);
            Assert.True(Frames.IsActive((int)GameFrameID.UseCountFrame));
            Assert.True(UseCountFrame.SellItem);
            Assert.Equal(3, UseCountFrame.Instance.MaxValue);
            Close(GameFrameID.UseCountFrame);
            Assert.False(UseCountFrame.SellItem);
        }

        [Fact]
        public void UseSeveralAsksTheCountUpToWhatIsHeldAndSendsIt()
        {
            PBViewItem item = GiveItem(205, 5);

            // As the bag item's button opens the count for an item used many at once.
            UseCountFrame.Instance.ShowUseCountFrame(item.id, item.gid, 8);
            Assert.True(Frames.IsActive((int)GameFrameID.UseCountFrame));
            Assert.Equal(5, UseCountFrame.Instance.MaxValue);
            UseCountFrame.Instance.UseItemNumber = 3;
            // As the count view's confirm sends and closes.
            PBBaseMessage sent = Run(PBBaseMessage.Action.itemUse, () =>
            {
                ItemSender("SendPBItemUseMessage", UseCountFrame.Instance.UseItemId, UseCountFrame.Instance.UseItemNumber, 0L);
                Close(GameFrameID.UseCountFrame);
            });

            Assert.Equal(205, sent.itemUse.request.userItemId);
            Assert.Equal(3, sent.itemUse.request.count);
        }

        [Fact]
        public void ItemConfirmSellsTheChosenCountOfTheBagsItem()
        {
            PBViewItem item = GiveItem(204, 3);
            Press("ButtonInventroyMsg");
            Call("BagFrame", "BagSellItem", null, item);
            Close(GameFrameID.UseCountFrame);

            Press("SellBagItem");
            Assert.True(Frames.IsActive((int)GameFrameID.ItemConfirmFrame));
            Assert.Same(item, Get("BagFrame", "viewItem"));
            // As the view's increase button does.
            Set("ItemConfirmFrame", "confirmNum", 2);
            PBBaseMessage sent = Run(PBBaseMessage.Action.itemSell, () => Press("ItemConfirm"),
                (request, reply) => reply.itemSell.commonResponse.update = Update(u => u.items.Add(new PBViewItem { id = 204, gid = ItemGid, count = 1 })));

            Assert.Equal(204, sent.itemSell.request.userItemId);
            Assert.Equal(ItemGid, sent.itemSell.request.gid);
            Assert.Equal(2, sent.itemSell.request.count);
            Assert.False(Frames.IsActive((int)GameFrameID.ItemConfirmFrame));
            Assert.Equal(1, User.ViewUser.items.Find(i => i.id == 204).count);
            Press("CloseBag");
        }

        // Equipment

        static GUIFrame OpenEquipInformation(PBViewEquip equip)
        {
            // As a bag item's description (BagItem.ShowDesc) opens it.
            Set("EquipInformationFrame", "viewEquip", equip);
            Frames.Active((int)GameFrameID.EquipInformationFrame);
            return Frame(GameFrameID.EquipInformationFrame);
        }

        [Fact]
        public void SwitchingEquipSendsTheTapsBatchedForThePreviousOne()
        {
            PBViewEquip first = GiveEquip(301, 1);
            PBViewEquip second = GiveEquip(302, 4);
            List<long> worn = (List<long>)Get("EquipInformationFrame", "allHeroViewEquips");
            worn.Clear();
            worn.AddRange(new long[] { 301, 302, 303, 304, 305 });
            GUIFrame frame = OpenEquipInformation(first);
            Assert.Same(first, Get("EquipInformationFrame", "BatchViewEquip", frame));

            // Two enhance taps, as EquipInformationFrameWapper.UpgradeEquip batches them.
            first.level += 2;
            Set("EquipInformationFrame", "BoolBatchMessage", true, frame);
            PBBaseMessage sent = Run(PBBaseMessage.Action.equipEnhance, () => Call("EquipInformationFrame", "ChangeToNextEquip", frame, false));

            Assert.Equal(301, sent.equipEnhance.request.key);
            Assert.Equal(3, sent.equipEnhance.request.level);
            Assert.Equal(2, sent.equipEnhance.request.count);
            Assert.Same(second, Get("EquipInformationFrame", "viewEquip"));
            // The next tap starts a batch of the equip now shown.
            Assert.Null(Get("EquipInformationFrame", "BatchViewEquip", frame));
            Assert.False((bool)Get("EquipInformationFrame", "BoolBatchMessage", frame));
            Close(GameFrameID.EquipInformationFrame);
        }

        [Fact]
        public void EnhanceTapsGoAsOneRequestWhenTheInformationCloses()
        {
            PBViewEquip equip = GiveEquip(307, 2);
            GUIFrame frame = OpenEquipInformation(equip);
            // Three taps, as EquipInformationFrameWapper.UpgradeEquip batches them.
            equip.level += 3;
            Set("EquipInformationFrame", "BoolBatchMessage", true, frame);

            PBBaseMessage sent = Run(PBBaseMessage.Action.equipEnhance, () => Close(GameFrameID.EquipInformationFrame),
                (request, reply) => reply.equipEnhance.commonResponse.update = Update(u => u.equips.Add(new PBViewEquip { id = 307, gid = EquipGid, level = 5 })));

            Assert.Equal(307, sent.equipEnhance.request.key);
            Assert.Equal(5, sent.equipEnhance.request.level);
            Assert.Equal(3, sent.equipEnhance.request.count);
            Assert.Equal(5, Items.GetEquip(307).level);
        }

        [Fact]
        public void FragmentSynthesisShowsTheNewEquip()
        {
            Frames.Active((int)GameFrameID.EquipFragmentFrame);
            WrapperCalls calls = Record(GameFrameID.EquipFragmentFrame);

            // As EquipFragmentItem's synthesis button sends the equip's gid.
            PBBaseMessage sent = Run(PBBaseMessage.Action.synthesisEquip, () => ItemSender("SendEquipFragmentSynthesisRequset", EquipGid),
                (request, reply) =>
                {
                    reply.synthesisEquip.response.id = 308;
                    reply.synthesisEquip.commonResponse.create = new PBViewCreate();
                    reply.synthesisEquip.commonResponse.create.equips.Add(new PBViewEquip { id = 308, gid = EquipGid, level = 1 });
                });

            Assert.Equal(EquipGid, sent.synthesisEquip.request.gid);
            Assert.Equal(new[] { "EquipFragmentSynthesisSuccess" }, calls.Calls.ToArray());
            Assert.Equal(308L, calls.Param);
            Assert.Contains(User.ViewUser.equips, e => e.id == 308);
            Close(GameFrameID.EquipFragmentFrame);
        }

        [Fact]
        public void UpgradeSendsTheEquipAndShowsTheEvolvedOne()
        {
            PBViewEquip equip = GiveEquip(306, 10);
            equip.slot0Gid = GemGid;
            OpenEquipInformation(equip);

            PBBaseMessage sent = Run(PBBaseMessage.Action.equipUpgrade, () => Press("EquipInfo_Upgrade"),
                (request, reply) => reply.equipUpgrade.response.newEquip = new PBViewEquip { id = 306, gid = EquipGid + 1, level = 10 });

            Assert.Equal(306, sent.equipUpgrade.request.key);
            Assert.Equal(EquipGid + 1, ((PBViewEquip)Get("EquipInformationFrame", "viewEquip")).gid);
            Assert.True(Frames.IsActive((int)GameFrameID.EquipEvolveConfirmFrame));
            Assert.Equal(10, Get("EquipEvolveConfirmFrame", "UpgradeEquipLevel"));
            Close(GameFrameID.EquipEvolveConfirmFrame);
            Close(GameFrameID.EquipInformationFrame);
        }

        // Gems

        [Fact]
        public void InlayShowsTheEquipWithItsGemInTheOpenFrames()
        {
            PBViewEquip equip = GiveEquip(401);
            PBViewGem gem = GiveGem(402, 1);
            OpenEquipInformation(equip);
            Frames.Active((int)GameFrameID.EquipChooseFrame);
            WrapperCalls calls = Record(GameFrameID.EquipChooseFrame);

            // As GemChooseFrameWrapper.ChooseGem sends the chosen gem for the slot.
            PBBaseMessage sent = Run(PBBaseMessage.Action.gemInlay, () => ItemSender("SendGemInlayRequset", equip.id, gem.id, 0),
                (request, reply) => reply.gemInlay.commonResponse.update = Update(u => u.equips.Add(new PBViewEquip { id = 401, gid = EquipGid, level = 1, slot0Gid = GemGid })));

            Assert.Equal(401, sent.gemInlay.request.equipId);
            Assert.Equal(new long[] { 402 }, sent.gemInlay.request.gemId);
            Assert.Equal(new[] { 0 }, sent.gemInlay.request.slot);
            Assert.Equal(GemGid, ((PBViewEquip)Get("EquipInformationFrame", "viewEquip")).slot0Gid);
            Assert.Equal(new[] { "UpdateItem" }, calls.Calls);
            Assert.Equal(GemGid, ((PBViewEquip)calls.Param).slot0Gid);
            Close(GameFrameID.EquipChooseFrame);
            Close(GameFrameID.EquipInformationFrame);
        }

        [Fact]
        public void UninlayClosesTheChooserAndShowsTheEquipWithoutItsGem()
        {
            PBViewEquip equip = GiveEquip(404);
            equip.slot0Gid = GemGid;
            OpenEquipInformation(equip);
            Frames.Active((int)GameFrameID.EquipFrame);
            WrapperCalls calls = Record(GameFrameID.EquipFrame);
            // As EquipInformationFrameWapper.GemInlay opens the chooser for a slot.
            Set("GemChooseFrame", "ViewEquip", equip);
            Set("GemChooseFrame", "SourceFrameId", (int)GameFrameID.EquipInformationFrame);
            Set("GemChooseFrame", "SlotIndex", 0);
            Frames.Active((int)GameFrameID.GemChooseFrame);

            // As GemChooseFrameWrapper's take-off button sends.
            PBBaseMessage sent = Run(PBBaseMessage.Action.gemUnInlay, () => ItemSender("SendGemUnInlayRequset", equip.id, 0),
                (request, reply) => reply.gemUnInlay.commonResponse.update = Update(u => u.equips.Add(new PBViewEquip { id = 404, gid = EquipGid, level = 1 })));

            Assert.Equal(404, sent.gemUnInlay.request.equipId);
            Assert.Equal(new[] { 0 }, sent.gemUnInlay.request.slot);
            Assert.False(Frames.IsActive((int)GameFrameID.GemChooseFrame));
            Assert.Equal(0, ((PBViewEquip)Get("EquipInformationFrame", "viewEquip")).slot0Gid);
            Assert.Equal(new[] { "UpdateItem" }, calls.Calls);
            Assert.Equal(0, ((PBViewEquip)calls.Param).slot0Gid);
            Close(GameFrameID.EquipFrame);
            Close(GameFrameID.EquipInformationFrame);
        }

        [Fact]
        public void AcquireStackSynthesisPopsOneCrumbAReply()
        {
            Frames.Active((int)GameFrameID.GemAcquireStatckFrame);
            WrapperCalls calls = Record(GameFrameID.GemAcquireStatckFrame);

            // As GemAcquireStatckWrapper.SynGem sends the crumb's gem.
            PBBaseMessage sent = Run(PBBaseMessage.Action.gemSynthesis, () => ItemSender("SendGemSynthesisRequset", GemGid));

            Assert.Equal(GemGid, sent.gemSynthesis.request.gid);
            Assert.Equal(new[] { "OnSynthesisSuccess" }, calls.Calls);
            Close(GameFrameID.GemAcquireStatckFrame);
        }

        [Fact]
        public void GemSynthesisAsksTheCountAndSendsARequestAGem()
        {
            Configure(conf =>
            {
                if (!conf.attributeConfs.Any(a => a.attr == "HP")) conf.attributeConfs.Add(new PBAttributeConf { gid = 1, attr = "HP", nameId = "attr_hp" });
                if (!conf.gemConf.Any(g => g.gid == BigGemGid))
                {
                    PBGemConf big = new PBGemConf { gid = BigGemGid, nameId = "gem_55000002", icon = "gem_2", type = 1, quality = 2, ability = "HP", abilityValue = 120, costGold = 100 };
                    big.material.Add(new PBConfReward { type = GemGid, count = 3 });
                    conf.gemConf.Add(big);
                }
            });
            PBViewGem gem = GiveGem(403, 7);
            User.ViewUser.gold = 1000;
            Frames.Active((int)GameFrameID.GemFrame);
            WrapperCalls calls = Record(GameFrameID.GemFrame);
            // The synthesis panel of the gem frame's view, as GemFrameWrapper.ChooseGem fills it.
            GemSynthesisController panel = new GameObject("GemSynthesis").AddComponent<GemSynthesisController>();
            foreach (FieldInfo field in typeof(GemSynthesisController).GetFields().Where(f => typeof(Component).IsAssignableFrom(f.FieldType)))
                field.SetValue(panel, panel.gameObject.AddComponent(field.FieldType));
            panel.SetGem(gem);
            Assert.Equal(BigGemGid, panel.conf.gid);
            Assert.Equal("7 / 3", panel.CostNumLabel.text);

            panel.HandleGemSynthesis();
            Assert.True(Frames.IsActive((int)GameFrameID.UseCountFrame));
            Assert.Equal(2, UseCountFrame.Instance.MaxValue);
            // The count frame's view changes the count, then confirms with the cost it shows.
            UseCountFrame.Instance.CallbackNumberChange(2);
            int mark = Client.ReceivedCount;
            PBBaseMessage sent = Run(PBBaseMessage.Action.gemSynthesis, () => UseCountFrame.Instance.CallbackClickConfirm(2, 200));

            Assert.Equal(2, Client.Requests(PBBaseMessage.Action.gemSynthesis, mark).Count);
            Assert.Equal(BigGemGid, sent.gemSynthesis.request.gid);
            Client.RunUntil(() => calls.Calls.Count == 2);
            Close(GameFrameID.UseCountFrame);
            Close(GameFrameID.GemFrame);
            UnityEngine.Object.DestroyImmediate(panel.gameObject);
        }

        // Runes

        [Fact]
        public void RuneChoiceIsSentAndTheClientCarriesIt()
        {
            User.ViewUser.runes.RemoveAll(r => r.runeGid == RuneGid);
            User.ViewUser.runes.Add(new PBViewUserRune { runeGid = RuneGid, quality = 2 });
            User.ViewUser.carryRune.Clear();
            DataSysRune runes = (DataSysRune)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE);
            runes.RefreshCarruedRuneByViewUser();
            Frames.Active((int)GameFrameID.RuneChooseFrame);

            // As RuneChooseFrameWrapper chooses a rune and confirms.
            runes.EquipedRune.Add(RuneGid);
            // The server's reply carries the player's runes and the ones now carried.
            PBBaseMessage sent = Run(PBBaseMessage.Action.EquipRune, () => LittleEmpire2.GameLogic.HttpMsgSender.HttpRuneSender.SendRuneChooseMessage(runes.EquipedRune),
                (request, reply) => reply.equipRune.commonResponse.city = new PBViewUser { hasUserRune = true, runes = { new PBViewUserRune { runeGid = RuneGid, quality = 2 } }, carryRune = { RuneGid } });

            Assert.Equal(new[] { RuneGid }, sent.equipRune.request.runeGid);
            Assert.False(Frames.IsActive((int)GameFrameID.RuneChooseFrame));
            Assert.Equal(new[] { RuneGid }, runes.EquipedRune);
            // What the battle reads of the carried runes, as GameLogicUtil builds an army.
            runes.RefreshCarruedRuneByViewUser();
            Assert.Equal(new[] { RuneGid }, runes.EquipedRune);
            Assert.Equal(2, runes.GetCurrentRuneQuality(RuneGid));
        }

        [Fact]
        public void RuneListAndInformationShowTheActivatedRunes()
        {
            User.ViewUser.runes.RemoveAll(r => r.runeGid == RuneGid);
            User.ViewUser.runes.Add(new PBViewUserRune { runeGid = RuneGid, quality = 3 });
            DataSysRune runes = (DataSysRune)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE);

            Frames.Active((int)GameFrameID.RuneFrame);
            Assert.Equal(3, runes.GetCurrentRuneQuality(RuneGid));
            Assert.Equal(-1, runes.GetCurrentRuneQuality(RuneGid + 1));
            // As a rune of the list (RuneItem) shows its information.
            RuneInfomationFrame.Instance.ShowFrame(RuneGid);

            Assert.True(Frames.IsActive((int)GameFrameID.RuneInformationFrame));
            Assert.Equal(RuneGid, Get("RuneInfomationFrame", "RuneGid", RuneInfomationFrame.Instance));
            Close(GameFrameID.RuneInformationFrame);
            Close(GameFrameID.RuneFrame);
        }

        [Fact]
        public void ANewHeroThatActivatesARuneShowsIt()
        {
            User.ViewUser.runes.RemoveAll(r => r.runeGid == RuneGid);
            DataSysRune runes = (DataSysRune)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE);
            runes.ReBuildRuneQualityMap();
            runes.CalculateNewAddRunes();

            // The recruit's reply gives the hero, and its city the rune the hero activates.
            runes.PushNewHero(20000001);
            User.ViewUser.runes.Add(new PBViewUserRune { runeGid = RuneGid, quality = 0 });
            RuneActiveFrame.Instance.TryActive();

            Assert.True(Frames.IsActive((int)GameFrameID.RuneActiveFrame));
            Close(GameFrameID.RuneActiveFrame);
            // A second try finds no new rune.
            RuneActiveFrame.Instance.TryActive();
            Assert.False(Frames.IsActive((int)GameFrameID.RuneActiveFrame));
        }

        // Glyphs

        static GlyphListItem GlyphItem(long glyphId, object useType)
        {
            GlyphListItem item = new GameObject("GlyphItem").AddComponent<GlyphListItem>();
            item.heroId = 101;
            item.operSlot = 2;
            item.glyphId = glyphId;
            typeof(GlyphListItem).GetField("useType").SetValue(item, Enum.Parse(typeof(GlyphListItem).GetField("useType").FieldType, useType.ToString()));
            return item;
        }

        [Fact]
        public void GlyphOfTheListIsEquippedOnTheHerosSlot()
        {
            User.ViewUser.glyphs.RemoveAll(g => g.id == 601);
            User.ViewUser.glyphs.Add(new PBViewGlyph { id = 601, gid = 35000001 });
            Frames.Active((int)GameFrameID.GlyphSingleList);
            GlyphListItem item = GlyphItem(601, "GlyphList");

            // The reply also refreshes the hero information's view, which is not in the project.
            PBBaseMessage sent = Run(PBBaseMessage.Action.GlyphOperation, () => item.SendMessage("OnClick"), null, "HeroInformationFrame.HandlRefreshHeroGlyphInfo");

            Assert.Equal(PBGlyphOperationMessage.Operation.PB_EQUIP, sent.glyphOperation.request.operation);
            Assert.Equal(101, sent.glyphOperation.request.heroId);
            Assert.Equal(2, sent.glyphOperation.request.slot);
            Assert.Equal(601, sent.glyphOperation.request.glyphId);
            Assert.Equal(601L, Get("HeroInformationFrame", "operGlyphId"));
            Assert.False(Frames.IsActive((int)GameFrameID.GlyphSingleList));
            UnityEngine.Object.DestroyImmediate(item.gameObject);
        }

        [Fact]
        public void GlyphPreviewOpensTheGlyphInformation()
        {
            User.ViewUser.glyphs.RemoveAll(g => g.id == 602);
            User.ViewUser.glyphs.Add(new PBViewGlyph { id = 602, gid = 35000001 });
            GlyphListItem item = GlyphItem(602, "Preview");

            item.SendMessage("OnClick");

            Assert.True(Frames.IsActive((int)GameFrameID.HeroGlyphInfoFrame));
            Assert.Equal(602L, Get("HeroInformationFrame", "operGlyphId"));
            Assert.Equal(0L, Get("HeroInformationFrame", "HeroID"));
            Assert.Equal("Preview", Get("HeroInformationFrame", "GlyphDetailType").ToString());
            Close(GameFrameID.HeroGlyphInfoFrame);
            UnityEngine.Object.DestroyImmediate(item.gameObject);
        }

        [Fact]
        public void GlyphFragmentsEnoughCombineAndTheClientHoldsTheGlyph()
        {
            // A fragment row of the glyph list's view, under the list that refreshes on success.
            GameObject list = new GameObject("GlyphFragmentList");
            WrapperCalls calls = list.AddComponent<WrapperCalls>();
            GlyphFragmentListItem row = new GameObject("GlyphFragmentItem").AddComponent<GlyphFragmentListItem>();
            row.transform.parent = list.transform;
            row.useType = XDataGlyphListItem.UseType.AllView;
            row.glyphGid = 35000001;
            row.currCount = row.needCount = 10;

            PBBaseMessage sent = Run(PBBaseMessage.Action.GlyphOperation, () => row.SendMessage("OnClick"),
                (request, reply) =>
                {
                    reply.glyphOperation.commonResponse.create = new PBViewCreate();
                    reply.glyphOperation.commonResponse.create.glyphs.Add(new PBViewGlyph { id = 604, gid = 35000001 });
                });

            Assert.Equal(PBGlyphOperationMessage.Operation.PB_COMBINE, sent.glyphOperation.request.operation);
            Assert.Equal(35000001, sent.glyphOperation.request.combinedGlyphGid);
            Assert.Equal(new[] { "RefreshGlyphFragment" }, calls.Calls);
            Assert.Contains(User.ViewUser.glyphs, g => g.id == 604);
            UnityEngine.Object.DestroyImmediate(list);
        }

        [Fact]
        public void GlyphPolishRollsNewAffixesAndSaveKeepsThem()
        {
            User.ViewUser.glyphs.RemoveAll(g => g.id == 605);
            User.ViewUser.glyphs.Add(new PBViewGlyph { id = 605, gid = 35000001 });
            // As the glyph information's polish button opens the upgrade view.
            Set("HeroInformationFrame", "operGlyphId", 605L);
            Set("HeroInformationFrame", "operUpgradeGlyphType", 1);
            GlyphPolish polish = new GameObject("GlyphPolish").AddComponent<GlyphPolish>();
            polish.enabled = false;
            polish.leftLock = Enumerable.Range(0, 3).Select(i => new GameObject("lock" + i).AddComponent<UISprite>()).ToArray();
            polish.leftLock[1].gameObject.SetActive(false);
            polish.leftLock[2].gameObject.SetActive(false);
            polish.rightRoot = new GameObject("right");
            polish.btnSave = new GameObject("save").AddComponent<UIButton>();
            typeof(GlyphPolish).GetField("glyphId", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(polish, 605L);
            Func<bool> needConfirm = () => (bool)typeof(GlyphPolish).GetField("needConfirm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(polish);

            PBBaseMessage polished = Run(PBBaseMessage.Action.GlyphOperation, () => polish.OnPolishReCast());
            Assert.Equal(PBGlyphOperationMessage.Operation.PB_POLISH, polished.glyphOperation.request.operation);
            Assert.Equal(605, polished.glyphOperation.request.glyphId);
            Assert.Equal(new[] { 0 }, polished.glyphOperation.request.lockAffixIndexs);
            Assert.True(needConfirm());
            Assert.True(polish.btnSave.gameObject.activeSelf);

            PBBaseMessage saved = Run(PBBaseMessage.Action.GlyphOperation, () => polish.OnSave());
            Assert.Equal(PBGlyphOperationMessage.Operation.PB_CONFIRM, saved.glyphOperation.request.operation);
            Assert.Equal(605, saved.glyphOperation.request.glyphId);
            Assert.False(needConfirm());
            Assert.False(polish.rightRoot.activeSelf);
            UnityEngine.Object.DestroyImmediate(polish.gameObject);
        }

        [Fact]
        public void GlyphSlotOpensForItsGoldAndShowsOpen()
        {
            Configure(conf => conf.glyphOpenConf = new PBGlyphOpenConf { golds = { 100, 200 }, heroLevels = { 0, 0 } });
            PBViewHero hero = User.ViewUser.heroes.First(h => h.id == 1);
            User.ViewUser.gold = 1000;
            // The hero's first slot in the hero information's view (HeroInformationFrameWapper).
            HeroGlyphItem slot = ViewPart<HeroGlyphItem>("GlyphSlot");
            slot.glyphSlot = 1;
            Client.RunFrames(1);
            slot.InitHeroGlyphItem(hero.gid);
            Assert.False(slot.addIcon.gameObject.activeSelf);

            slot.SendMessage("OnClick");
            Assert.True(Frames.IsActive((int)GameFrameID.CommonDialogFrame));
            PBBaseMessage sent = Run(PBBaseMessage.Action.GlyphOperation, () => Press("CommonDialogSure"),
                (request, reply) => reply.glyphOperation.commonResponse.update = Update(u => u.heroes.Add(Changed(hero, h => h.glyphCount = 1))));

            Assert.Equal(PBGlyphOperationMessage.Operation.PB_OPEN_SLOT, sent.glyphOperation.request.operation);
            Assert.Equal(hero.id, sent.glyphOperation.request.heroId);
            Assert.Equal(1, sent.glyphOperation.request.slot);
            Assert.Equal(1, User.GetHeroGlyphCountByGid(hero.gid));
            Assert.False(slot.lockGo.activeSelf);
            Assert.True(slot.addIcon.gameObject.activeSelf);
            PutBack(hero);
            UnityEngine.Object.DestroyImmediate(slot.gameObject);
        }

        [Fact]
        public void GlyphSelectOpensInDecomposeModeAndItsCloseLeavesIt()
        {
            GlyphSelectFrame.ShowPanel(ids => { }, new List<long> { 601 });
            Assert.True(Frames.IsActive((int)GameFrameID.GlyphSelectFrame));
            Assert.True(GlyphSelectFrame.isDecompose);

            Press("GlyphSelectCloseBtn");

            Assert.False(Frames.IsActive((int)GameFrameID.GlyphSelectFrame));
            Assert.False(GlyphSelectFrame.isDecompose);
        }

        // Artifacts

        [Fact]
        public void ArtifactEnhanceOpensWithTheArtifactShown()
        {
            PBViewHeroArtifact artifact = new PBViewHeroArtifact { id = 501, gid = 31000001, count = 1 };
            Frames.Active((int)GameFrameID.ArtifactInfoFrame);
            ArtifactInfoFrameWrapper info = new GameObject("ArtifactInfo").AddComponent<ArtifactInfoFrameWrapper>();
            typeof(ArtifactInfoFrameWrapper).GetField("artifact", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(info, artifact);
            ArtifactEnhanceFrame enhance = (ArtifactEnhanceFrame)Frame(GameFrameID.ArtifactEnhanceFrame);
            enhance.Artifact = null;

            info.OnEnhanceButton();

            Assert.True(Frames.IsActive((int)GameFrameID.ArtifactEnhanceFrame));
            Assert.Equal(31000001, enhance.Artifact.gid);
            Assert.False(Frames.IsActive((int)GameFrameID.ArtifactInfoFrame));
            Close(GameFrameID.ArtifactEnhanceFrame);
            UnityEngine.Object.DestroyImmediate(info.gameObject);
        }

        [Fact]
        public void ArtifactEnhanceRequestHandsTheReplyToTheEnhanceView()
        {
            PBArtifactEnhanceMessage answered = null;
            // As ArtifactEnhanceFrameWrapper waits for the reply.
            LittleEmpire2.GameLogic.HttpMsgHandler.HttpArtifactHandler.EnhanceCallback = reply => answered = reply;

            PBBaseMessage sent = Run(PBBaseMessage.Action.ArtifactEnhance, () => LittleEmpire2.GameLogic.HttpMsgSender.HttpArtifactSender.SendEnhanceRequest(31000001));
            LittleEmpire2.GameLogic.HttpMsgHandler.HttpArtifactHandler.EnhanceCallback = null;

            Assert.Equal(31000001, sent.artifactEnhance.request.artGid);
            Assert.True(answered.commonResponse.success);
        }

        [Fact]
        public void ArtifactSynthesisSendsTheArtifactAndHandsTheReplyOn()
        {
            PBSynthesisArtifactMessage answered = null;

            // As ArtifactSynthesisFrameWrapper combines an artifact.
            PBBaseMessage sent = Run(PBBaseMessage.Action.SynthesisArtifact,
                () => LittleEmpire2.GameLogic.HttpMsgSender.HttpLootListSender.SendPBSynthesisArtifactRequest(31000001, reply => answered = reply));

            Assert.Equal(31000001, sent.synthesisArtifact.request.gid);
            Assert.True(answered.commonResponse.success);
        }

        static void ArtifactConfs()
        {
            Configure(conf =>
            {
                if (!conf.artifacts.Any(a => a.gid == 31000002)) conf.artifacts.Add(new PBArtifactConf { gid = 31000002, nameId = "artifact_31000002", icon = "artifact_2", quality = 2, maxLevel = 5, type = PBArtifactConf.ARTIFACT });
                if (!conf.artifacts.Any(a => a.gid == 31000003)) conf.artifacts.Add(new PBArtifactConf { gid = 31000003, nameId = "artifact_31000003", icon = "material_1", quality = 1, type = PBArtifactConf.SYN_MATERIAL });
            });
        }

        [Fact]
        public void ArtifactListShowsTheHerosArtifactsAndWearPutsOneOn()
        {
            ArtifactConfs();
            Configure(conf =>
            {
                List<int> recommended = conf.newWarriorConf.warriors.First(w => w.gid == 20000001).recommendArt;
                if (!recommended.Contains(31000002)) recommended.Add(31000002);
            });
            User.ViewUser.artSkill.RemoveAll(s => s.gid == 31000002);
            User.ViewUser.artSkill.Add(new PBViewUserArtifactSkill { gid = 31000002 });
            PBViewHero hero = User.ViewUser.heroes.First(h => h.id == 1);
            // As the artifact information's change button (ArtifactInfoFrameWrapper.OnChangeButton) opens it.
            ArtifactSingleList list = (ArtifactSingleList)Frame(GameFrameID.ArtifactSingleList);
            list.ShowOneTab = true;
            list.TargetHeroID = hero.id;
            Frames.Active((int)GameFrameID.ArtifactSingleList);
            Func<ArtifactSingleItem> row = () => list.Root.GetComponentInChildren<ArtifactSingleItem>();
            Client.RunUntil(() => row() != null && row().NameLabel.text == MultilanguageMgr.GetMutiText("artifact_31000002"));
            Assert.True(row().EquipButton.activeSelf);
            Assert.False(row().EquipedObj.activeSelf);

            // As the row's wear button does.
            PBBaseMessage sent = Run(PBBaseMessage.Action.EquipHero, () => row().OnWearBtn(),
                (request, reply) => reply.equipHero.commonResponse.update = Update(u => u.heroes.Add(Changed(hero, h => h.artifactGid = 31000002))));

            Assert.Equal(31000002, sent.equipHero.request.artGid);
            Assert.Equal(hero.id, sent.equipHero.request.heroId);
            Assert.Equal(31000002, User.ViewUser.heroes.First(h => h.id == 1).artifactGid);
            Client.RunUntil(() => row().EquipedObj.activeSelf);
            Assert.False(row().EquipButton.activeSelf);
            PutBack(hero);
            Close(GameFrameID.ArtifactSingleList);
        }

        [Fact]
        public void ACombinedScrollShowsItsInformationThatLeadsToItsArtifact()
        {
            const int ScrollGid = 34000001;
            Configure(conf =>
            {
                if (!conf.scrolls.Any(s => s.gid == ScrollGid)) conf.scrolls.Add(new PBScrollConf { gid = ScrollGid, nameId = "scroll_34000001", info = "scroll_info_34000001", icon = "scroll_1", quality = 1, synthesisArt = 31000001 });
            });
            // The combiner of the synthesis view, showing the scroll as the view's list sets it.
            ArtifactCombiner combiner = ViewPart<ArtifactCombiner>("Combiner");
            combiner.InitiateByData(new ArtifactCombiner.CombinerInfinitInitItem { model = 0, artifactGid = ScrollGid, fragmentList = new List<PBViewArtifactFragment>() });

            // As the synthesis reply does (ArtifactSynthesisFrameWrapper.SynthesisArtifactOver).
            combiner.SynthesisArtifact(ScrollGid);
            Client.RunUntil(() => Frames.IsActive((int)GameFrameID.ScrollShowInfoFrame));
            ScrollShowInfoFrameWapper info = Frame(GameFrameID.ScrollShowInfoFrame).Root.GetComponent<ScrollShowInfoFrameWapper>();
            Assert.Equal(MultilanguageMgr.GetMutiText("scroll_34000001"), info.name.text);
            Assert.Equal(MultilanguageMgr.GetMutiText("scroll_info_34000001"), info.desc.text);
            Assert.Equal("scroll_1", info.script.Icon.spriteName);
            Assert.True(info.GoToSynButton.activeSelf);

            // As its synthesis button does.
            info.SendMessage("GoToArtifactSynFrame");
            Assert.False(Frames.IsActive((int)GameFrameID.ScrollShowInfoFrame));
            Assert.True(Frames.IsActive((int)GameFrameID.ArtifactSynthesisFrame));
            Assert.Equal(31000001, ArtifactSynthesisFrameWrapper.currentCombineGid);
            Close(GameFrameID.ArtifactSynthesisFrame);
            UnityEngine.Object.DestroyImmediate(combiner.gameObject);
        }

        [Fact]
        public void ArtifactIconShowsTheArtifactsInformation()
        {
            ArtifactConfs();

            LittleEmpire2.GameLogic.UI.Utils.UIUtils.OnIconClickShowTips(31000002);

            Assert.True(Frames.IsActive((int)GameFrameID.ArtifactInfoFrame));
            ArtifactInfoFrame info = (ArtifactInfoFrame)Frame(GameFrameID.ArtifactInfoFrame);
            Assert.Equal(31000002, info.Artifact.gid);
            Assert.True(info.IsPreview);
            Close(GameFrameID.ArtifactInfoFrame);
        }

        [Fact]
        public void MaterialIconShowsTheMaterialsInformation()
        {
            ArtifactConfs();

            LittleEmpire2.GameLogic.UI.Utils.UIUtils.OnIconClickShowTips(31000003, 0, true);

            Assert.True(Frames.IsActive((int)GameFrameID.ArtifactMaterialInfoFrame));
            Press("ArtifactMaterialInfoCloseBtn");
            Assert.False(Frames.IsActive((int)GameFrameID.ArtifactMaterialInfoFrame));
        }

        [Fact]
        public void AdventureListOpensForTheFragmentsWhereItDrops()
        {
            PBArtifactFragmentConf fragment = new PBArtifactFragmentConf { gid = 32000001, synthesisArtifactGid = 31000001 };
            ArtifactAdventureListFrame list = (ArtifactAdventureListFrame)Frame(GameFrameID.ArtifactAdventureListFrame);

            // As a bag item's description (BagItem.ShowDesc) opens it for an artifact fragment.
            list.SetArtifactFragmentConfig(fragment);
            Frames.Active((int)GameFrameID.ArtifactAdventureListFrame);

            Assert.True(Frames.IsActive((int)GameFrameID.ArtifactAdventureListFrame));
            Assert.Same(fragment, typeof(ArtifactAdventureListFrame).GetField("fragConfig", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list));
            Close(GameFrameID.ArtifactAdventureListFrame);
        }

        [Fact]
        public void ArtifactFragmentInformationOpensWithTheFragment()
        {
            PBViewArtifactFragment fragment = new PBViewArtifactFragment { gid = 32000001, count = 3 };

            // As a loot fragment (LootFragmentItem) shows a fragment the player holds.
            object info = Get("ArtifactFragmentInfoFrame", "Instance");
            Set("ArtifactFragmentInfoFrame", "ViewFragment", fragment, info);
            Set("ArtifactFragmentInfoFrame", "Gid", 0, info);
            Frames.Active((int)GameFrameID.ArtifactFragmentInfoFrame);

            Assert.True(Frames.IsActive((int)GameFrameID.ArtifactFragmentInfoFrame));
            Close(GameFrameID.ArtifactFragmentInfoFrame);
        }
    }
}
