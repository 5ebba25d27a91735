using System;
using System.Collections.Generic;
using System.Linq;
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
    /// The bag, item, equipment, gem, rune, glyph and artifact jobs, each from its view: a tap on the
    /// view's button (PlayerInput), through the sender, the server stand-in and the handler, to what
    /// the view shows and the client holds. A frame that another area's view opens is opened as that
    /// view does, with what it sets.
    /// </summary>
    public class EquipmentTests : IDisposable
    {
        const int ItemGid = 50000003;
        const int EquipGid = 30000001;
        const int GemGid = 55000001;
        const int BigGemGid = 55000002;
        const int RuneGid = 27000001;
        const string Info = "EquipInfomationUI(Clone)";

        static GameClient Client { get { return GameClient.Shared; } }
        static GUIFrameMgr Frames { get { return App.Game.GUIFrameMgr; } }
        static DataSysUser User { get { return App.Game.DataSysMgr.DataSysUser; } }
        static DataSysItem Items { get { return (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM); } }

        readonly PBViewUser player;
        readonly PBConf configuration;
        readonly GameFrameID[] open;

        public EquipmentTests()
        {
            Assert.NotNull(Client);
            player = ProtoBuf.Serializer.DeepClone(User.ViewUser);
            configuration = ProtoBuf.Serializer.DeepClone(App.Game.ConfigureMgr.Cfg);
            open = OpenFrames();
            Configure(conf =>
            {
                foreach (string attr in new[] { "HP", "ATTACK" })
                    if (!conf.attributeConfs.Any(a => a.attr == attr)) conf.attributeConfs.Add(new PBAttributeConf { gid = conf.attributeConfs.Count + 1, attr = attr, nameId = "attr_" + attr, icon = "attr_" + attr });
                conf.equipEnhanceConfs = new PBEquipEnhanceConf { enhanceGold = Enumerable.Repeat(10, 20).ToList() };
                if (!conf.equipConf.Any(e => e.gid == EquipGid + 1)) conf.equipConf.Add(new PBEquipConf { gid = EquipGid + 1, nameId = "equip_30000002", icon = "equip_2", type = 1, quality = 2, gemSlot = 1, materialList = { GemGid } });
                conf.equipConf.First(e => e.gid == EquipGid).powerUpEquipGid = EquipGid + 1;
            });
        }

        static GameFrameID[] OpenFrames()
        {
            return Enum.GetValues(typeof(GameFrameID)).Cast<GameFrameID>().Where(id => Frames.IsActive((int)id)).ToArray();
        }

        /// <summary>
        /// Closes the frames the test left open, takes back what it gave the drop list to show, and
        /// puts back the player's goods, hero and gold and the game's configuration as they were,
        /// for the tests that share the program.
        /// </summary>
        public void Dispose()
        {
            foreach (GameFrameID id in OpenFrames().Except(open)) Frames.DeActive((int)id, false);
            ((ArtifactAdventureListFrame)Frames.GetFrame((int)GameFrameID.ArtifactAdventureListFrame)).SetArtifactConfig(null);
            PBViewUser now = User.ViewUser;
            foreach (var goods in new Action<PBViewUser, PBViewUser>[]
            {
                (to, from) => { to.items.Clear(); to.items.AddRange(from.items); },
                (to, from) => { to.equips.Clear(); to.equips.AddRange(from.equips); },
                (to, from) => { to.gem.Clear(); to.gem.AddRange(from.gem); },
                (to, from) => { to.gemFragment.Clear(); to.gemFragment.AddRange(from.gemFragment); },
                (to, from) => { to.runes.Clear(); to.runes.AddRange(from.runes); },
                (to, from) => { to.carryRune.Clear(); to.carryRune.AddRange(from.carryRune); },
                (to, from) => { to.glyphs.Clear(); to.glyphs.AddRange(from.glyphs); },
                (to, from) => { to.glyphFragments.Clear(); to.glyphFragments.AddRange(from.glyphFragments); },
                (to, from) => { to.heroArtFragments.Clear(); to.heroArtFragments.AddRange(from.heroArtFragments); },
                (to, from) => { to.artifacts.Clear(); to.artifacts.AddRange(from.artifacts); },
                (to, from) => { to.artSkill.Clear(); to.artSkill.AddRange(from.artSkill); },
            }) goods(now, player);
            now.gold = player.gold;
            PBViewHero hero = player.heroes.First(h => h.id == 1);
            now.heroes[now.heroes.FindIndex(h => h.id == 1)] = hero;
            ((DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR)).UpdateHero(hero);
            Items.ReBuildBagList();
            Runes.ReBuildRuneQualityMap();
            Runes.RefreshCarruedRuneByViewUser();
            App.Game.ConfigureMgr.InitGameConfig(configuration);
        }

        /// <summary>The attribute's name as the views show it.</summary>
        static string Attr(string attr)
        {
            return MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(attr).nameId);
        }

        static void Configure(Action<PBConf> edit)
        {
            edit(App.Game.ConfigureMgr.Cfg);
            App.Game.ConfigureMgr.InitGameConfig(App.Game.ConfigureMgr.Cfg);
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

        static PBViewUpdate Update(Action<PBViewUpdate> fill)
        {
            PBViewUpdate update = new PBViewUpdate();
            fill(update);
            return update;
        }

        static PBBaseMessage Run(PBBaseMessage.Action action, Action press, Action<PBBaseMessage, PBBaseMessage> answer = null)
        {
            int mark = Client.ReceivedCount;
            int log = Client.Log.Count;
            Client.Server.Answering = (request, reply) => { if (answer != null && request.action == action) answer(request, reply); };
            try
            {
                press();
                PBBaseMessage sent = Client.WaitFor(action, mark);
                NoErrors(log);
                return sent;
            }
            finally
            {
                Client.Server.Answering = null;
            }
        }

        static void NoErrors(int log)
        {
            string[] errors = Client.Log.Skip(log).Where(line => line.Contains("xception") || line.Contains("PlayerInput:")).ToArray();
            Assert.True(errors.Length == 0, string.Join("\n", errors));
        }

        /// <summary>A finger's tap on the view's object (PlayerInput), then a frame.</summary>
        static void Tap(string path)
        {
            int log = Client.Log.Count;
            PlayerInput.Tap(path);
            Client.RunFrames(1);
            NoErrors(log);
        }

        /// <summary>A press held over a frame, as a finger holds a button that acts on its release.</summary>
        static void Hold(string path)
        {
            GameObject go = GameObject.Find("/" + path);
            Assert.True(go != null, path);
            UICamera.Notify(go, "OnPress", true);
            Client.RunFrames(1);
            UICamera.Notify(go, "OnPress", false);
            Client.RunFrames(8);
        }

        static string Label(string path)
        {
            GameObject go = GameObject.Find("/" + path);
            Assert.True(go != null, path);
            return go.GetComponent<UILabel>().text;
        }

        /// <summary>What the label at the path shows, null while it isn't shown.</summary>
        static string Shows(string path)
        {
            GameObject go = GameObject.Find("/" + path);
            return go == null || !go.GetComponent<UILabel>().enabled ? null : go.GetComponent<UILabel>().text;
        }

        static bool Shown(string path)
        {
            return GameObject.Find("/" + path) != null;
        }

        static void Close(GameFrameID id)
        {
            Frames.DeActive((int)id, false);
        }

        // The bag and items

        const string Bag = "BagUI(Clone)";
        const string Cell = Bag + "/List/Grid/item0/Cell0";

        /// <summary>Items that are used rather than sold: one at a time (ItemGid + 2) or several (ItemGid + 3).</summary>
        static void ItemConfs()
        {
            Configure(conf =>
            {
                PBItemConf sold = conf.items.First(i => i.gid == ItemGid);
                foreach (int gid in new[] { ItemGid + 2, ItemGid + 3 })
                    if (!conf.items.Any(i => i.gid == gid))
                    {
                        PBItemConf used = ProtoBuf.Serializer.DeepClone(sold);
                        used.gid = gid;
                        used.canSell = false;
                        used.manyUse = gid == ItemGid + 3;
                        used.maxUseNum = 10;
                        conf.items.Add(used);
                    }
            });
        }

        static PBViewItem GiveItem(long id, int gid, int count)
        {
            User.ViewUser.items.Clear();
            PBViewItem item = new PBViewItem { id = id, gid = gid, count = count };
            User.ViewUser.items.Add(item);
            Items.ReBuildBagList();
            return item;
        }

        /// <summary>The bag, as the main UI's bag button opens it, on the tab, once its first entry shows the icon.</summary>
        static void OpenBag(int tab, string icon)
        {
            Client.Send(new GUIMsg("ButtonInventroyMsg"));
            if (tab != 0) Tap(Bag + "/Tabs/Down" + tab);
            Client.RunUntil(() => Shown(Cell + "/Icon") && GameObject.Find("/" + Cell + "/Icon").GetComponent<UISprite>().spriteName == icon);
        }

        [Fact]
        public void BagTabShowsItsKindOfEntriesInRowsOfFourAndCloseLeavesTheItems()
        {
            User.ViewUser.gem.Clear();
            GiveGem(406, 7);
            GiveItem(207, ItemGid, 2);
            OpenBag(0, "item_stamina");

            Tap(Bag + "/Tabs/Down2");
            Client.RunUntil(() => Shows(Cell + "/Num") == "7");
            Assert.Equal(BagFrame.EBagFilterType.eGem, BagFrame.currentFilter);
            Assert.True(Shown(Bag + "/Tabs/Up2"));
            Assert.False(Shown(Bag + "/Tabs/Up0"));
            Assert.False(Shown(Bag + "/List/Grid/item0/Cell1"));
            Assert.False(Shown(Bag + "/List/Grid/item1"));
            Tap(Bag + "/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.BagFrame));
            Assert.Equal(BagFrame.EBagFilterType.eItem, BagFrame.currentFilter);
        }

        [Fact]
        public void SortBagSendsTheSortType()
        {
            GiveItem(208, ItemGid, 2);
            OpenBag(0, "item_stamina");
            PBBaseMessage sent = Run(PBBaseMessage.Action.ACT_RESORT_BAG, () => Tap(Bag + "/Sort"));

            Assert.Equal(1, sent.ACT_RESORT_BAG.request.type);
            Tap(Bag + "/Close");
        }

        [Fact]
        public void UseAnItemSendsOneAndTheBagHoldsWhatIsLeft()
        {
            ItemConfs();
            GiveItem(201, ItemGid + 2, 2);
            OpenBag(0, "item_stamina");

            PBBaseMessage sent = Run(PBBaseMessage.Action.itemUse, () => Tap(Cell + "/ItemUse"),
                (request, reply) => reply.itemUse.commonResponse.update = Update(u => u.items.Add(new PBViewItem { id = 201, gid = ItemGid + 2, count = 1 })));

            Assert.Equal(201, sent.itemUse.request.userItemId);
            Assert.Equal(1, sent.itemUse.request.count);
            Assert.Equal(1, User.ViewUser.items.Find(i => i.id == 201).count);
            // One left shows no number.
            Client.RunUntil(() => Shows(Cell + "/Num") == "");
            Tap(Bag + "/Close");
        }

        [Fact]
        public void UseSeveralAsksTheCountUpToWhatIsHeldAndSendsIt()
        {
            ItemConfs();
            GiveItem(205, ItemGid + 3, 3);
            OpenBag(0, "item_stamina");

            Tap(Cell + "/ItemUse");
            // The third tap finds the count at what is held.
            for (int i = 0; i < 3; i++) Tap("UseCountUI(Clone)/AddOne");
            Assert.Equal("3", Label("UseCountUI(Clone)/Num"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.itemUse, () => Tap("UseCountUI(Clone)/Confirm"));

            Assert.Equal(205, sent.itemUse.request.userItemId);
            Assert.Equal(3, sent.itemUse.request.count);
            Assert.False(Frames.IsActive((int)GameFrameID.UseCountFrame));
            Tap(Bag + "/Close");
        }

        [Fact]
        public void SellASingleItemSendsItAtOnceAndSeveralAskTheCount()
        {
            GiveItem(202, ItemGid, 1);
            OpenBag(0, "item_stamina");
            PBBaseMessage one = Run(PBBaseMessage.Action.itemSell, () => Tap(Cell + "/ItemUse"));
            Assert.Equal(202, one.itemSell.request.userItemId);
            Assert.Equal(1, one.itemSell.request.count);

            Tap(Bag + "/Close");
            GiveItem(203, ItemGid, 3);
            OpenBag(0, "item_stamina");
            Tap(Cell + "/ItemUse");
            Assert.True(UseCountFrame.SellItem);
            Tap("UseCountUI(Clone)/AddOne");
            Assert.Equal("text_2042", Label("UseCountUI(Clone)/SellPrice"));
            PBBaseMessage several = Run(PBBaseMessage.Action.itemSell, () => Tap("UseCountUI(Clone)/Confirm"));
            Assert.Equal(203, several.itemSell.request.userItemId);
            Assert.Equal(2, several.itemSell.request.count);
            Assert.False(UseCountFrame.SellItem);
            Tap(Bag + "/Close");
        }

        [Fact]
        public void ItemConfirmSellsTheChosenCountOfTheBagsItem()
        {
            GiveItem(204, ItemGid, 3);
            OpenBag(0, "item_stamina");
            // The item the bag last offered to sell.
            Tap(Cell + "/ItemUse");
            Tap("UseCountUI(Clone)/Close");

            Tap(Bag + "/Sell");
            Assert.Equal("1", Label("ItemConfirmUI(Clone)/Num"));
            Tap("ItemConfirmUI(Clone)/Increase");
            Assert.Equal("2", Label("ItemConfirmUI(Clone)/Num"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.itemSell, () => Tap("ItemConfirmUI(Clone)/Confirm"),
                (request, reply) => reply.itemSell.commonResponse.update = Update(u => u.items.Add(new PBViewItem { id = 204, gid = ItemGid, count = 1 })));

            Assert.Equal(204, sent.itemSell.request.userItemId);
            Assert.Equal(ItemGid, sent.itemSell.request.gid);
            Assert.Equal(2, sent.itemSell.request.count);
            Assert.False(Frames.IsActive((int)GameFrameID.ItemConfirmFrame));
            Assert.Equal(1, User.ViewUser.items.Find(i => i.id == 204).count);
            Tap(Bag + "/Close");
        }

        [Fact]
        public void AnItemsIconShowsItsDescriptionAndCount()
        {
            GiveItem(206, ItemGid, 2);
            OpenBag(0, "item_stamina");

            Tap(Cell + "/Icon");

            Assert.Equal("item_50000003", Label("ItemInteractionUI(Clone)/Name"));
            Assert.Equal("text_524", Label("ItemInteractionUI(Clone)/Num"));
            Tap("ItemInteractionUI(Clone)/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.ItemInteractionFrame));
            Tap(Bag + "/Close");
        }

        [Fact]
        public void ArtifactIconOfTheBagShowsTheArtifactsInformation()
        {
            ArtifactConfs();
            User.ViewUser.artifacts.RemoveAll(a => a.gid == ArtifactGid + 1);
            User.ViewUser.artifacts.Add(new PBViewHeroArtifact { id = 502, gid = ArtifactGid + 1, count = 1 });
            OpenBag(3, "artifact_2");

            Tap(Cell + "/Icon");

            Assert.Equal("artifact_31000002", Label("ArtifactInfoUI(Clone)/Title"));
            Assert.False(Shown("ArtifactInfoUI(Clone)/Middle"));
            Tap("ArtifactInfoUI(Clone)/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.ArtifactInfoFrame));
            Tap(Bag + "/Close");
        }

        [Fact]
        public void MaterialIconOfTheBagShowsTheMaterialsInformation()
        {
            Configure(conf =>
            {
                if (!conf.artifacts.Any(a => a.gid == ArtifactGid + 2)) conf.artifacts.Add(new PBArtifactConf { gid = ArtifactGid + 2, nameId = "artifact_31000003", info = "material_info", icon = "material_1", quality = 1, type = PBArtifactConf.SYN_MATERIAL });
            });
            User.ViewUser.artifacts.RemoveAll(a => a.gid == ArtifactGid + 2);
            User.ViewUser.artifacts.Add(new PBViewHeroArtifact { id = 503, gid = ArtifactGid + 2, count = 4 });
            OpenBag(4, "material_1");

            Tap(Cell + "/Icon");

            Assert.Equal("artifact_31000003", Label("ArtifactMaterialInfoUI(Clone)/Name"));
            Assert.Equal("material_info", Label("ArtifactMaterialInfoUI(Clone)/Description"));
            Assert.False(Shown("ArtifactMaterialInfoUI(Clone)/Count"));
            Tap("ArtifactMaterialInfoUI(Clone)/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.ArtifactMaterialInfoFrame));
            Tap(Bag + "/Close");
        }

        [Fact]
        public void AFragmentOfTheBagShowsWhereItDrops()
        {
            // A fragment of an artifact (a scroll's fragments are combined, not kept in the bag).
            Configure(conf =>
            {
                if (!conf.artifacts.Any(a => a.gid == ArtifactGid + 3)) conf.artifacts.Add(new PBArtifactConf { gid = ArtifactGid + 3, nameId = "artifact_31000004", icon = "artifact_4", quality = 2, maxLevel = 5, type = PBArtifactConf.ARTIFACT, synConf = { new PBArtifactSynthesisConf { gid = FragmentGid + 1, count = 5 } } });
                if (!conf.artiFragments.Any(f => f.gid == FragmentGid + 1)) conf.artiFragments.Add(new PBArtifactFragmentConf { gid = FragmentGid + 1, nameId = "fragment_32000002", desc = "fragment_desc_32000002", icon = "fragment_2", synthesisArtifactGid = ArtifactGid + 3, getType = 1 });
            });
            User.ViewUser.heroArtFragments.Clear();
            User.ViewUser.heroArtFragments.Add(new PBViewArtifactFragment { gid = FragmentGid + 1, count = 3 });
            OpenBag(5, "fragment_2");
            Assert.Equal("3/5", Label(Cell + "/Fragments"));

            Tap(Cell + "/Icon");

            Assert.Equal("fragment_32000002", Label("ArtifactAdventureListUI(Clone)/Name"));
            Assert.Equal("3", Label("ArtifactAdventureListUI(Clone)/Count"));
            Assert.Equal("text_1125", Label("ArtifactAdventureListUI(Clone)/Description"));
            Tap("ArtifactAdventureListUI(Clone)/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.ArtifactAdventureListFrame));
            Tap(Bag + "/Close");
        }

        static void OpenEquipInformation(PBViewEquip equip, params long[] heroEquips)
        {
            // As the hero-to-battle's equip slot (HeroToBattleFrame.OpenFrame) opens it: the hero's equips, the one shown.
            HeroInformationFrame.Hero = new PBViewHero { id = 1, level = 20 };
            EquipInformationFrame.allHeroViewEquips.Clear();
            EquipInformationFrame.allHeroViewEquips.AddRange(heroEquips);
            EquipInformationFrame.OpenModel = EquipInformationFrame.OpenModeDefault;
            EquipInformationFrame.viewEquip = equip;
            Frames.Active((int)GameFrameID.EquipInformationFrame);
            Client.RunFrames(1);
        }

        [Fact]
        public void SwitchingEquipSendsTheTapsBatchedForThePreviousOne()
        {
            PBViewEquip first = GiveEquip(301, 1);
            GiveEquip(302, 4);
            User.ViewUser.gold = 1000;
            OpenEquipInformation(first, 301, 302, 303, 304, 305);

            Hold(Info + "/Strength");
            Hold(Info + "/Strength");
            Assert.Equal("Lv.4", Label(Info + "/Level"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.equipEnhance, () => Tap(Info + "/Right"));

            Assert.Equal(301, sent.equipEnhance.request.key);
            Assert.Equal(3, sent.equipEnhance.request.level);
            Assert.Equal(2, sent.equipEnhance.request.count);
            Assert.Equal("Lv.5", Label(Info + "/Level"));
            Assert.Equal(980, User.ViewUser.gold);
            Close(GameFrameID.EquipInformationFrame);
        }

        [Fact]
        public void EnhanceTapsGoAsOneRequestWhenTheInformationCloses()
        {
            PBViewEquip equip = GiveEquip(307, 2);
            User.ViewUser.gold = 1000;
            OpenEquipInformation(equip);
            Assert.False(Shown(Info + "/Right"));
            for (int i = 0; i < 3; i++) Hold(Info + "/Strength");

            PBBaseMessage sent = Run(PBBaseMessage.Action.equipEnhance, () => Tap(Info + "/Close"),
                (request, reply) => reply.equipEnhance.commonResponse.update = Update(u => u.equips.Add(new PBViewEquip { id = 307, gid = EquipGid, level = 5 })));

            Assert.Equal(307, sent.equipEnhance.request.key);
            Assert.Equal(5, sent.equipEnhance.request.level);
            Assert.Equal(3, sent.equipEnhance.request.count);
            Assert.Equal(5, Items.GetEquip(307).level);
            Assert.False(Frames.IsActive((int)GameFrameID.EquipInformationFrame));
        }

        [Fact]
        public void UpgradeSendsTheEquipAndShowsTheEvolvedOne()
        {
            PBViewEquip equip = GiveEquip(306, 10);
            equip.slot0Gid = GemGid;
            OpenEquipInformation(equip);

            PBBaseMessage sent = Run(PBBaseMessage.Action.equipUpgrade, () => Tap(Info + "/Upgrade"),
                (request, reply) => reply.equipUpgrade.response.newEquip = new PBViewEquip { id = 306, gid = EquipGid + 1, level = 10 });

            Assert.Equal(306, sent.equipUpgrade.request.key);
            Assert.Equal("equip_30000002", Label(Info + "/EquipName"));
            Assert.Equal("equip_30000001", Label("EquipEvolveConfirmUI(Clone)/Before/EquipName"));
            Assert.Equal("equip_30000002", Label("EquipEvolveConfirmUI(Clone)/After/EquipName"));
            Tap("EquipEvolveConfirmUI(Clone)");
            Assert.False(Frames.IsActive((int)GameFrameID.EquipEvolveConfirmFrame));
            Close(GameFrameID.EquipInformationFrame);
        }

        // Gems

        [Fact]
        public void InlayShowsTheEquipWithItsGemInTheOpenFrames()
        {
            PBViewEquip equip = GiveEquip(401);
            User.ViewUser.gem.RemoveAll(g => g.gid == GemGid);
            GiveGem(402, 1);
            OpenEquipInformation(equip);
            Assert.Equal("gem_can_inlay", Label(Info + "/GemParent/Gem0/MainText"));

            Tap(Info + "/GemParent/Gem0");
            Assert.Equal("gem_55000001", Label("GemInlayConfirmUI(Clone)/Name"));
            Assert.Equal("1", Label("GemInlayConfirmUI(Clone)/Num"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.gemInlay, () => Tap("GemInlayConfirmUI(Clone)/Inlay"),
                (request, reply) => reply.gemInlay.commonResponse.update = Update(u => u.equips.Add(new PBViewEquip { id = 401, gid = EquipGid, level = 1, slot0Gid = GemGid })));

            Assert.Equal(401, sent.gemInlay.request.equipId);
            Assert.Equal(new long[] { 402 }, sent.gemInlay.request.gemId);
            Assert.Equal(new[] { 0 }, sent.gemInlay.request.slot);
            Assert.False(Frames.IsActive((int)GameFrameID.GemInlayConfirmFrame));
            Assert.Equal(GemGid, EquipInformationFrame.viewEquip.slot0Gid);
            Assert.Equal("", Label(Info + "/GemParent/Gem0/MainText"));
            Assert.Equal(Attr("HP") + " +50", Label(Info + "/AttTween"));
            Close(GameFrameID.EquipInformationFrame);
        }

        [Fact]
        public void UninlayClosesTheChooserAndShowsTheEquipWithoutItsGem()
        {
            PBViewEquip equip = GiveEquip(404);
            equip.slot0Gid = GemGid;
            OpenEquipInformation(equip);
            Assert.Equal("", Label(Info + "/GemParent/Gem0/MainText"));

            Tap(Info + "/Slot0");
            Assert.True(Frames.IsActive((int)GameFrameID.GemChooseFrame));
            PBBaseMessage sent = Run(PBBaseMessage.Action.gemUnInlay, () => Tap("GemChooseUI(Clone)/All/Grid/Unload(Clone)"),
                (request, reply) => reply.gemUnInlay.commonResponse.update = Update(u => u.equips.Add(new PBViewEquip { id = 404, gid = EquipGid, level = 1 })));

            Assert.Equal(404, sent.gemUnInlay.request.equipId);
            Assert.Equal(new[] { 0 }, sent.gemUnInlay.request.slot);
            Assert.False(Frames.IsActive((int)GameFrameID.GemChooseFrame));
            Assert.Equal(0, EquipInformationFrame.viewEquip.slot0Gid);
            Assert.NotEqual("", Label(Info + "/GemParent/Gem0/MainText"));
            Close(GameFrameID.EquipInformationFrame);
        }

        static void BigGem()
        {
            Configure(conf =>
            {
                if (!conf.gemConf.Any(g => g.gid == BigGemGid))
                {
                    PBGemConf big = new PBGemConf { gid = BigGemGid, nameId = "gem_55000002", icon = "gem_2", type = 1, quality = 2, ability = "HP", abilityValue = 120, costGold = 100 };
                    big.material.Add(new PBConfReward { type = GemGid, count = 3 });
                    conf.gemConf.Add(big);
                }
                if (!conf.equipConf.Any(e => e.gid == EquipGid + 2)) conf.equipConf.Add(new PBEquipConf { gid = EquipGid + 2, nameId = "equip_30000003", icon = "equip_3", type = 1, quality = 2, gemSlot = 1, materialList = { BigGemGid } });
            });
        }

        [Fact]
        public void AcquireStackSynthesisPopsOneCrumbAReply()
        {
            BigGem();
            User.ViewUser.gem.Clear();
            GiveGem(405, 3);
            User.ViewUser.gold = 1000;
            PBViewEquip equip = GiveEquip(406);
            equip.gid = EquipGid + 2;
            OpenEquipInformation(equip);
            Assert.Equal("gem_can_syn", Label(Info + "/GemParent/Gem0/MainText"));

            Tap(Info + "/GemParent/Gem0");
            Assert.Equal("gem_55000002", Label("GemAcquireStackUI(Clone)/MainGem/Name"));
            Assert.Equal("3/3", Label("GemAcquireStackUI(Clone)/GemSyn/Gems/GemSynItem(Clone)/Num"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.gemSynthesis, () => Tap("GemAcquireStackUI(Clone)/Synthesis"),
                (request, reply) => reply.gemSynthesis.commonResponse.create = new PBViewCreate { gems = { new PBViewGem { id = 407, gid = BigGemGid, count = 1 } } });

            Assert.Equal(BigGemGid, sent.gemSynthesis.request.gid);
            Assert.False(Frames.IsActive((int)GameFrameID.GemAcquireStatckFrame));
            Assert.Equal("gem_55000002", Label("GemInlayConfirmUI(Clone)/Name"));
            Assert.True(Shown("GemInlayConfirmUI(Clone)/Inlay"));
            Close(GameFrameID.GemInlayConfirmFrame);
            Close(GameFrameID.EquipInformationFrame);
        }

        [Fact]
        public void GemSynthesisAsksTheCountAndSendsARequestAGem()
        {
            BigGem();
            User.ViewUser.gem.Clear();
            GiveGem(403, 7);
            User.ViewUser.gold = 1000;
            // As the gem factory's menu opens it.
            Frames.Active((int)GameFrameID.GemFrame);
            Client.RunFrames(1);

            Tap("GemUI(Clone)/All/Grid/GemItem(Clone)");
            Assert.Equal("7 / 3", Label("GemUI(Clone)/Synthesis/CostNum"));
            Assert.Equal("gem_55000002", Label("GemUI(Clone)/Synthesis/AfterName"));
            Tap("GemUI(Clone)/Synthesis/Synthesize");
            Tap("UseCountUI(Clone)/AddOne");
            Assert.Equal("2", Label("UseCountUI(Clone)/Num"));
            Assert.Equal("200", Label("UseCountUI(Clone)/TotalCost"));
            int mark = Client.ReceivedCount;
            PBBaseMessage sent = Run(PBBaseMessage.Action.gemSynthesis, () => Tap("UseCountUI(Clone)/Confirm"));

            Assert.Equal(2, Client.Requests(PBBaseMessage.Action.gemSynthesis, mark).Count);
            Assert.Equal(BigGemGid, sent.gemSynthesis.request.gid);
            Assert.False(Frames.IsActive((int)GameFrameID.UseCountFrame));
            Close(GameFrameID.GemFrame);
        }

        // Runes

        static DataSysRune Runes { get { return (DataSysRune)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE); } }

        static void RuneConf()
        {
            Configure(conf =>
            {
                foreach (PBAbilityType type in new[] { PBAbilityType.ABILITY_ATT_PHY, PBAbilityType.Attack })
                    if (!conf.attributeConfs.Any(a => a.attr == type.ToString())) conf.attributeConfs.Add(new PBAttributeConf { gid = conf.attributeConfs.Count + 1, attr = type.ToString(), nameId = "attr_" + type, icon = "attr_" + type });
                PBHeroRuneConf rune = conf.heroRuneConf.First(r => r.gid == RuneGid);
                rune.ability.Clear();
                rune.ability.AddRange(new[] { PBAbilityType.ABILITY_ATT_PHY, PBAbilityType.Attack });
                rune.qualityConf.Clear();
                for (int q = 0; q < 4; q++) rune.qualityConf.Add(new PBHeroRuneConf.PBRuneQualityConf { powerRank = 5, values = { 10 * (q + 1), 20 * (q + 1) } });
            });
            User.ViewUser.runes.RemoveAll(r => r.runeGid == RuneGid);
            User.ViewUser.runes.Add(new PBViewUserRune { runeGid = RuneGid, quality = 2 });
            Runes.ReBuildRuneQualityMap();
        }

        [Fact]
        public void RuneChoiceIsSentAndTheClientCarriesIt()
        {
            RuneConf();
            User.ViewUser.carryRune.Clear();
            Runes.RefreshCarruedRuneByViewUser();
            // As the battle's preparation (FightHeroPrepareFrameWrapper) opens it.
            Frames.Active((int)GameFrameID.RuneChooseFrame);
            Client.RunUntil(() => Shows("RuneChooseUI(Clone)/List/Grid/item0/Item0/Name") == "rune_27000001");

            Tap("RuneChooseUI(Clone)/List/Grid/item0/Item0");
            Assert.True(Shown("RuneChooseUI(Clone)/Selected/Rune0"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.EquipRune, () => Tap("RuneChooseUI(Clone)/Confirm"),
                (request, reply) => reply.equipRune.commonResponse.city = new PBViewUser { hasUserRune = true, runes = { new PBViewUserRune { runeGid = RuneGid, quality = 2 } }, carryRune = { RuneGid } });

            Assert.Equal(new[] { RuneGid }, sent.equipRune.request.runeGid);
            Assert.False(Frames.IsActive((int)GameFrameID.RuneChooseFrame));
            Runes.RefreshCarruedRuneByViewUser();
            Assert.Equal(new[] { RuneGid }, Runes.EquipedRune);
        }

        [Fact]
        public void RuneListAndInformationShowTheActivatedRunes()
        {
            RuneConf();
            // As the runes' button of the hero list opens it.
            Frames.Active((int)GameFrameID.RuneFrame);
            Client.RunUntil(() => Shown("RuneUI(Clone)/List/Grid/item0/Att0") && Label("RuneUI(Clone)/List/Grid/item0/Name") != "");
            Assert.Equal("rune_27000001", Label("RuneUI(Clone)/List/Grid/item0/Name"));
            Assert.Equal(Attr("ABILITY_ATT_PHY") + "+30", Label("RuneUI(Clone)/List/Grid/item0/Att0"));

            Tap("RuneUI(Clone)/List/Grid/item0");
            Assert.Equal("rune_27000001", Label("RuneInformationUI(Clone)/Name"));
            Client.RunUntil(() => Shown("RuneInformationUI(Clone)/List/Grid/item3") && Label("RuneInformationUI(Clone)/List/Grid/item3/AttDesc") != "");
            Tap("RuneInformationUI(Clone)/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.RuneInformationFrame));
            Tap("RuneUI(Clone)/Close");
        }

        [Fact]
        public void ANewHeroThatActivatesARuneShowsIt()
        {
            RuneConf();
            User.ViewUser.runes.RemoveAll(r => r.runeGid == RuneGid);
            Runes.ReBuildRuneQualityMap();
            Runes.CalculateNewAddRunes();

            // The recruit's reply gives the hero, and its city the rune the hero activates.
            Runes.PushNewHero(20000001);
            User.ViewUser.runes.Add(new PBViewUserRune { runeGid = RuneGid, quality = 0 });
            RuneActiveFrame.Instance.TryActive();

            Client.RunUntil(() => Shown("RunesActiveUI(Clone)/List/Grid/item0") && Label("RunesActiveUI(Clone)/List/Grid/item0/Name") != "");
            Assert.Equal("rune_27000001", Label("RunesActiveUI(Clone)/List/Grid/item0/Name"));
            Tap("RunesActiveUI(Clone)/ShowAll");
            Assert.False(Frames.IsActive((int)GameFrameID.RuneActiveFrame));
            Assert.True(Frames.IsActive((int)GameFrameID.RuneFrame));
            Close(GameFrameID.RuneFrame);
        }

        // Glyphs

        const int GlyphGid = 35000001;

        static PBViewGlyph GiveGlyph(long id, params int[] affixes)
        {
            User.ViewUser.glyphs.RemoveAll(g => g.id == id);
            PBViewGlyph glyph = new PBViewGlyph { id = id, gid = GlyphGid };
            foreach (int affix in affixes)
            {
                glyph.affixGids.Add(affix);
                glyph.affixValues.Add(5);
            }
            User.ViewUser.glyphs.Add(glyph);
            return glyph;
        }

        const string HeroGlyphs = "HeroInformationUI(Clone)/Glyph/";

        /// <summary>The player's hero with that many glyph slots open, in its information's glyph panel (the hero list's hero, then the glyph button).</summary>
        static PBViewHero ShowHeroGlyphs(int slotsOpen)
        {
            Configure(conf => conf.glyphOpenConf = new PBGlyphOpenConf { golds = { 100, 200, 300, 400 }, heroLevels = { 0, 0, 0, 0 } });
            PBViewHero hero = User.ViewUser.heroes.First(h => h.id == 1);
            hero.glyphCount = slotsOpen;
            Client.Send(new GUIMsg("ButtonHeroMsg"));
            Client.RunFrames(1);
            Tap("HeroListUI(Clone)/Panel/GridHero/item0/HeroItem(Clone)");
            Tap("HeroInformationUI(Clone)/InfoPanel/bg/shuxing/Btn/BtnGlyph");
            return hero;
        }

        static void CloseHero()
        {
            Tap("HeroInformationUI(Clone)/Panel/Close");
            Tap("HeroListUI(Clone)/Close");
        }

        [Fact]
        public void GlyphSlotOpensForItsGoldAndShowsOpen()
        {
            User.ViewUser.gold = 1000;
            PBViewHero hero = ShowHeroGlyphs(0);
            Assert.True(Shown(HeroGlyphs + "Slot1/Lock"));
            Assert.False(Shown(HeroGlyphs + "Slot1/Add"));

            Tap(HeroGlyphs + "Slot1");
            Assert.Equal("text_1873", Label("CommonDialogUI(Clone)/Desc"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.GlyphOperation, () => Tap("CommonDialogUI(Clone)/Btn1/Sure"),
                (request, reply) => reply.glyphOperation.commonResponse.update = Update(u => u.heroes.Add(Changed(hero, h => h.glyphCount = 1))));

            Assert.Equal(PBGlyphOperationMessage.Operation.PB_OPEN_SLOT, sent.glyphOperation.request.operation);
            Assert.Equal(hero.id, sent.glyphOperation.request.heroId);
            Assert.Equal(1, sent.glyphOperation.request.slot);
            Assert.Equal(1, User.GetHeroGlyphCountByGid(hero.gid));
            Assert.False(Shown(HeroGlyphs + "Slot1/Lock"));
            Assert.True(Shown(HeroGlyphs + "Slot1/Add"));
            CloseHero();
        }

        [Fact]
        public void GlyphOfTheListIsEquippedOnTheHerosSlot()
        {
            User.ViewUser.glyphs.Clear();
            GiveGlyph(601);
            PBViewHero hero = ShowHeroGlyphs(1);
            Assert.True(Shown(HeroGlyphs + "Slot1/Add"));

            // The open slot's glyphs that fit it.
            Tap(HeroGlyphs + "Slot1");
            Client.RunUntil(() => Shows("GlyphSelectUI(Clone)/Glyphs/List/Grid/item0/Item0/Name") == "glyph_35000001");
            Assert.False(Shown("GlyphSelectUI(Clone)/Glyphs/List/Grid/item0/Item1"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.GlyphOperation, () => Tap("GlyphSelectUI(Clone)/Glyphs/List/Grid/item0/Item0"),
                (request, reply) => reply.glyphOperation.commonResponse.update = Update(u => u.glyphs.Add(new PBViewGlyph { id = 601, gid = GlyphGid, heroId = hero.id, slot = 1 })));

            Assert.Equal(PBGlyphOperationMessage.Operation.PB_EQUIP, sent.glyphOperation.request.operation);
            Assert.Equal(hero.id, sent.glyphOperation.request.heroId);
            Assert.Equal(1, sent.glyphOperation.request.slot);
            Assert.Equal(601, sent.glyphOperation.request.glyphId);
            Assert.True(Shown(HeroGlyphs + "Slot1/Glyph"));
            Assert.False(Shown(HeroGlyphs + "Slot1/Add"));
            Tap("GlyphSelectUI(Clone)/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.GlyphSelectFrame));
            CloseHero();
        }

        [Fact]
        public void GlyphFragmentsEnoughCombineAndTheClientHoldsTheGlyph()
        {
            Configure(conf =>
            {
                if (!conf.glyphPieceConfs.Any(p => p.gid == 36000001)) conf.glyphPieceConfs.Add(new PBGlyphPieceConf { gid = 36000001, glyphId = GlyphGid, nameId = "glyph_piece_36000001", information = "glyph_piece_info", quantity = 10 });
            });
            User.ViewUser.glyphs.Clear();
            User.ViewUser.glyphFragments.Clear();
            User.ViewUser.glyphFragments.Add(new PBViewGlyphFragment { gid = 36000001, count = 10 });
            HeroInformationFrame.operGlyphHeroId = 0;
            Frames.Active((int)GameFrameID.GlyphSelectFrame);
            Tap("GlyphSelectUI(Clone)/FragmentTab");
            Client.RunUntil(() => Shown("GlyphSelectUI(Clone)/Fragments/List/Grid/item0/Item0") && Label("GlyphSelectUI(Clone)/Fragments/List/Grid/item0/Item0/Count") != "");
            Assert.Equal("10/10", Label("GlyphSelectUI(Clone)/Fragments/List/Grid/item0/Item0/Count"));

            PBBaseMessage sent = Run(PBBaseMessage.Action.GlyphOperation, () => Tap("GlyphSelectUI(Clone)/Fragments/List/Grid/item0/Item0"),
                (request, reply) =>
                {
                    reply.glyphOperation.commonResponse.create = new PBViewCreate();
                    reply.glyphOperation.commonResponse.create.glyphs.Add(new PBViewGlyph { id = 604, gid = GlyphGid });
                    reply.glyphOperation.commonResponse.update = Update(u => u.glyphFragments.Add(new PBViewGlyphFragment { gid = 36000001, count = 0 }));
                });

            Assert.Equal(PBGlyphOperationMessage.Operation.PB_COMBINE, sent.glyphOperation.request.operation);
            Assert.Equal(GlyphGid, sent.glyphOperation.request.combinedGlyphGid);
            Assert.Contains(User.ViewUser.glyphs, g => g.id == 604);
            Client.RunUntil(() => Label("GlyphSelectUI(Clone)/Fragments/List/Grid/item0/Item0/Count") == "0/10");
            Tap("GlyphSelectUI(Clone)/Close");
        }

        [Fact]
        public void GlyphPolishRollsNewAffixesAndSaveKeepsThem()
        {
            Configure(conf =>
            {
                foreach (int gid in new[] { 37000001, 37000002 })
                    if (!conf.glyphAffixConfs.Any(a => a.gid == gid)) conf.glyphAffixConfs.Add(new PBGlyphAffixConf { gid = gid, attrType = PBAbilityType.HP, nameId = "affix_" + gid, attrMax = 50 });
            });
            GiveGlyph(605, 37000001, 37000002).heroId = 1;
            // As a glyph of the hero's (GlyphListItem) opens its information.
            HeroInformationFrame.HeroID = 1;
            HeroInformationFrame.operGlyphId = 605;
            HeroInformationFrame.GlyphDetailType = HeroInformationFrame.GlyphDetailInformationType.ListView;
            Frames.Active((int)GameFrameID.HeroGlyphInfoFrame);
            Client.RunFrames(1);
            Tap("GlyphInformationUI(Clone)/Polish");
            Client.RunFrames(1);
            Assert.Equal("affix_37000001", Label("GlyphPolishUI(Clone)/Left/Affix0/Title"));

            Tap("GlyphPolishUI(Clone)/Left/Affix0");
            PBBaseMessage polished = Run(PBBaseMessage.Action.GlyphOperation, () => Tap("GlyphPolishUI(Clone)/PolishReCast"),
                (request, reply) =>
                {
                    reply.glyphOperation.response.affixGids.AddRange(new[] { 37000001, 37000002 });
                    reply.glyphOperation.response.affixValues.AddRange(new[] { 5, 40 });
                });
            Assert.Equal(PBGlyphOperationMessage.Operation.PB_POLISH, polished.glyphOperation.request.operation);
            Assert.Equal(605, polished.glyphOperation.request.glyphId);
            Assert.Equal(new[] { 0 }, polished.glyphOperation.request.lockAffixIndexs);
            Assert.Equal("+40", Label("GlyphPolishUI(Clone)/Right/Affix1/Val"));
            Assert.True(Shown("GlyphPolishUI(Clone)/Right/Affix0/Lock"));

            PBBaseMessage saved = Run(PBBaseMessage.Action.GlyphOperation, () => Tap("GlyphPolishUI(Clone)/Save"));
            Assert.Equal(PBGlyphOperationMessage.Operation.PB_CONFIRM, saved.glyphOperation.request.operation);
            Assert.Equal(605, saved.glyphOperation.request.glyphId);
            Assert.False(Shown("GlyphPolishUI(Clone)/Right"));
            Tap("GlyphPolishUI(Clone)/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.GlyphUpgradeFrame));
            Close(GameFrameID.HeroGlyphInfoFrame);
        }

        [Fact]
        public void GlyphOfTheAllViewShowsItsInformation()
        {
            User.ViewUser.glyphs.Clear();
            GiveGlyph(602);
            PBViewHero hero = User.ViewUser.heroes.First(h => h.id == 1);
            // As the hero's glyph button (HeroToBattleFrameWrapper.OnGlyphClick) opens it, from the hero's information.
            HeroInformationFrame.HeroID = hero.id;
            Frames.Active((int)GameFrameID.HeroGlyphFrame);
            Client.RunFrames(1);
            Tap("GlyphUI(Clone)/Tabs/Tab0");
            Client.RunUntil(() => Shown("GlyphUI(Clone)/List/Grid/item0/Item0") && Label("GlyphUI(Clone)/List/Grid/item0/Item0/Name") != "");

            Tap("GlyphUI(Clone)/List/Grid/item0/Item0");
            Client.RunFrames(1);

            Assert.True(Frames.IsActive((int)GameFrameID.HeroGlyphInfoFrame));
            Assert.Equal(602L, HeroInformationFrame.operGlyphId);
            Assert.Equal("glyph_35000001", Label("GlyphInformationUI(Clone)/Name"));
            Assert.Equal(Attr("HP") + "+20", Label("GlyphInformationUI(Clone)/Basic/Att0"));
            Close(GameFrameID.HeroGlyphInfoFrame);
            Tap("GlyphUI(Clone)/Close");
        }

        // Artifacts

        const int ArtifactGid = 31000001;
        const int ScrollGid = 34000001;
        const int FragmentGid = 32000001;

        static void ArtifactConfs()
        {
            Configure(conf =>
            {
                conf.artExpConf = new PBArtifactExpConf { needUserLevel = { 0, 0, 0, 0, 0, 0 }, quality1Count = { 1, 1, 1, 1, 1, 1 }, quality2Count = { 1, 1, 1, 1, 1, 1 }, qualityGold1 = { 10, 10, 10, 10, 10, 10 }, qualityGold2 = { 10, 10, 10, 10, 10, 10 } };
                PBArtifactConf artifact = conf.artifacts.First(a => a.gid == ArtifactGid);
                artifact.synConf.Clear();
                artifact.synConf.Add(new PBArtifactSynthesisConf { gid = ScrollGid, count = 1 });
                if (!conf.scrolls.Any(s => s.gid == ScrollGid))
                    conf.scrolls.Add(new PBScrollConf { gid = ScrollGid, nameId = "scroll_34000001", info = "scroll_info_34000001", icon = "scroll_1", quality = 1, synthesisArt = ArtifactGid, synthesisMaterialMap = { new PBScrollConf.PBScrollConfSynthesisConf { gid = FragmentGid, count = 2 } } });
                if (!conf.artiFragments.Any(f => f.gid == FragmentGid))
                    conf.artiFragments.Add(new PBArtifactFragmentConf { gid = FragmentGid, nameId = "fragment_32000001", desc = "fragment_desc_32000001", icon = "fragment_1", synthesisArtifactGid = ScrollGid, getType = 1 });
                if (!conf.artifacts.Any(a => a.gid == ArtifactGid + 1)) conf.artifacts.Add(new PBArtifactConf { gid = ArtifactGid + 1, nameId = "artifact_31000002", icon = "artifact_2", quality = 2, maxLevel = 5, type = PBArtifactConf.ARTIFACT });
            });
        }

        [Fact]
        public void ArtifactEnhanceFromItsInformationSendsTheArtifact()
        {
            ArtifactConfs();
            PBViewHeroArtifact artifact = User.ViewUser.artifacts.First(a => a.gid == ArtifactGid);
            artifact.count = 3;
            User.ViewUser.gold = 1000;
            // As an artifact's icon (UIUtils.OnIconClickShowTips) opens its information.
            ArtifactInfoFrame info = (ArtifactInfoFrame)Frames.GetFrame((int)GameFrameID.ArtifactInfoFrame);
            info.Artifact = artifact;
            info.IsPreview = false;
            info.IsRichMode = false;
            Frames.Active((int)GameFrameID.ArtifactInfoFrame);
            Client.RunFrames(1);
            Assert.Equal("artifact_31000001", Label("ArtifactInfoUI(Clone)/Title"));

            Tap("ArtifactInfoUI(Clone)/Middle");
            Assert.False(Frames.IsActive((int)GameFrameID.ArtifactInfoFrame));
            Assert.Equal("artifact_31000001", Label("ArtifactEnhanceNewUI(Clone)/Title"));
            Assert.Equal("3/1", Label("ArtifactEnhanceNewUI(Clone)/Cost/Material"));
            Assert.Equal("10", Label("ArtifactEnhanceNewUI(Clone)/CostGold"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.ArtifactEnhance, () => Tap("ArtifactEnhanceNewUI(Clone)/Enhance"));

            Assert.Equal(ArtifactGid, sent.artifactEnhance.request.artGid);
            Assert.True(GameObject.Find("/ArtifactEnhanceNewUI(Clone)/Enhance").GetComponent<UIButton>().enabled);
            Tap("ArtifactEnhanceNewUI(Clone)/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.ArtifactEnhanceFrame));
        }

        const string Combiner = "ArtifactSynthesisUI(Clone)/middle/PanelCombine/ArtifactCombineItem";

        static void OpenSynthesis()
        {
            // As the artifact information's compose button (ArtifactInfoFrameWrapper.OnGoToCompose) opens it.
            ArtifactSynthesisFrameWrapper.currentCombineGid = ArtifactGid;
            Frames.Active((int)GameFrameID.ArtifactSynthesisFrame);
            Client.RunUntil(() => Shown("ArtifactSynthesisUI(Clone)/List/Grid/item0") && Label(Combiner + "/Name") != "");
        }

        [Fact]
        public void ArtifactSynthesisSendsTheArtifactAndShowsItsScroll()
        {
            ArtifactConfs();
            OpenSynthesis();
            Assert.Equal("artifact_31000001", Label(Combiner + "/Name"));
            Assert.True(Shown(Combiner + "/NewguideFragmentPiece0"));

            PBBaseMessage sent = Run(PBBaseMessage.Action.SynthesisArtifact, () => Tap("ArtifactSynthesisUI(Clone)/Combine"));

            Assert.Equal(ArtifactGid, sent.synthesisArtifact.request.gid);
            // The pieces move to the centre, then the new artifact's scroll shows.
            Client.RunUntil(() => Frames.IsActive((int)GameFrameID.ScrollShowInfoFrame));
            Assert.Equal("artifact_31000001", Label("ScrollShowInfoUI(Clone)/Name"));
            Close(GameFrameID.ScrollShowInfoFrame);
            Tap("ArtifactSynthesisUI(Clone)/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.ArtifactSynthesisFrame));
        }

        [Fact]
        public void ACombinersFragmentShowsItsInformation()
        {
            ArtifactConfs();
            User.ViewUser.heroArtFragments.RemoveAll(f => f.gid == FragmentGid);
            User.ViewUser.heroArtFragments.Add(new PBViewArtifactFragment { gid = FragmentGid, count = 1 });
            OpenSynthesis();

            // The artifact's scroll, then the scroll's fragment.
            Tap(Combiner + "/NewguideFragmentPiece0");
            Client.RunUntil(() => Label(Combiner + "/Name") == "scroll_34000001");
            Tap(Combiner + "/NewguideFragmentPiece0");

            Assert.True(Frames.IsActive((int)GameFrameID.ArtifactFragmentInfoFrame));
            Assert.Equal("fragment_32000001", Label("ArtifactFragmentInfoUI(Clone)/Name"));
            Assert.Equal("1", Label("ArtifactFragmentInfoUI(Clone)/NumDesc/Num"));
            Assert.False(Shown("ArtifactFragmentInfoUI(Clone)/Confirm"));
            Tap("ArtifactFragmentInfoUI(Clone)/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.ArtifactFragmentInfoFrame));
            Tap("ArtifactSynthesisUI(Clone)/Close");
        }

        [Fact]
        public void EquipListShowsTheWeaponsAndOneOpensItsInformation()
        {
            User.ViewUser.equips.Clear();
            GiveEquip(311, 3);
            // As the smithy's menu (BuildingMenuSelectFrame) opens it.
            Frames.Active((int)GameFrameID.EquipFrame);
            Tap("EquipUI(Clone)/Tabs/Weapon");
            Client.RunUntil(() => Shown("EquipUI(Clone)/Contents/All/Grid/item0/Cell0") && Label("EquipUI(Clone)/Contents/All/Grid/item0/Cell0/Level") != "");
            Assert.Equal("Lv.4", Label("EquipUI(Clone)/Contents/All/Grid/item0/Cell0/Level"));
            Assert.False(Shown("EquipUI(Clone)/Contents/All/Grid/item0/Cell1"));

            Tap("EquipUI(Clone)/Contents/All/Grid/item0/Cell0");

            Assert.Equal(311, EquipInformationFrame.viewEquip.id);
            Assert.Equal("Lv.4", Label(Info + "/Level"));
            Assert.False(Shown(Info + "/Change"));
            Tap(Info + "/Close");
            Tap("EquipUI(Clone)/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.EquipFrame));
        }

        [Fact]
        public void GemFragmentsEnoughSynthesizeTheirGem()
        {
            Configure(conf =>
            {
                if (!conf.gemFragmentConf.Any(f => f.gid == 56000001)) conf.gemFragmentConf.Add(new PBGemFragmentConf { gid = 56000001, gemGid = GemGid, nameId = "gem_fragment_56000001", needCount = 5, costGold = 10 });
            });
            User.ViewUser.gemFragment.Clear();
            User.ViewUser.gemFragment.Add(new PBViewGemFragment { gid = 56000001, count = 6 });
            // As the task list's link (TaskListFrame) opens it.
            Frames.Active((int)GameFrameID.EquipFragmentFrame);
            Client.RunFrames(1);
            const string row = "EquipFragmentUI(Clone)/Scroll/Grid/Item(Clone)";
            Assert.Equal("text_76", Label(row + "/Number"));

            PBBaseMessage sent = Run(PBBaseMessage.Action.gemFragmentSynthesis, () => Tap(row + "/Bar"),
                (request, reply) => reply.gemFragmentSynthesis.commonResponse.update = Update(u => u.gemFragment.Add(new PBViewGemFragment { gid = 56000001, count = 1 })));

            Assert.Equal(GemGid, sent.gemFragmentSynthesis.request.gid);
            Assert.Equal("1/5", Label(row + "/Number"));
            Tap("EquipFragmentUI(Clone)/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.EquipFragmentFrame));
        }

        static PBViewHero Changed(PBViewHero hero, Action<PBViewHero> change)
        {
            PBViewHero copy = ProtoBuf.Serializer.DeepClone(hero);
            change(copy);
            return copy;
        }

        [Fact]
        public void ArtifactListShowsTheHerosArtifactsAndWearPutsOneOn()
        {
            ArtifactConfs();
            Configure(conf =>
            {
                List<int> recommended = conf.newWarriorConf.warriors.First(w => w.gid == 20000001).recommendArt;
                if (!recommended.Contains(ArtifactGid + 1)) recommended.Add(ArtifactGid + 1);
            });
            User.ViewUser.artSkill.RemoveAll(s => s.gid == ArtifactGid + 1);
            User.ViewUser.artSkill.Add(new PBViewUserArtifactSkill { gid = ArtifactGid + 1 });
            PBViewHero hero = User.ViewUser.heroes.First(h => h.id == 1);
            // As the artifact information's change button (ArtifactInfoFrameWrapper.OnChangeButton) opens it.
            ArtifactSingleList list = (ArtifactSingleList)Frames.GetFrame((int)GameFrameID.ArtifactSingleList);
            list.ShowOneTab = true;
            list.TargetHeroID = hero.id;
            Frames.Active((int)GameFrameID.ArtifactSingleList);
            const string row = "ArtifactSingleList(Clone)/List/Grid/item0";
            Client.RunUntil(() => Shows(row + "/Name") == "artifact_31000002");
            Assert.True(Shown(row + "/Buttons/Equip"));
            Assert.False(Shown(row + "/Equiped"));

            PBBaseMessage sent = Run(PBBaseMessage.Action.EquipHero, () => Tap(row + "/Buttons/Equip"),
                (request, reply) => reply.equipHero.commonResponse.update = Update(u => u.heroes.Add(Changed(hero, h => h.artifactGid = ArtifactGid + 1))));

            Assert.Equal(ArtifactGid + 1, sent.equipHero.request.artGid);
            Assert.Equal(hero.id, sent.equipHero.request.heroId);
            Assert.Equal(ArtifactGid + 1, User.ViewUser.heroes.First(h => h.id == 1).artifactGid);
            Client.RunUntil(() => Shown(row + "/Equiped"));
            Assert.False(Shown(row + "/Buttons/Equip"));
            Frames.DeActive((int)GameFrameID.ArtifactSingleList, false);
        }
    }
}
