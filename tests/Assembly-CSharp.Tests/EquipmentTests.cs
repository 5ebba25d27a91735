/*
 * Drives the shared game client the way a player would: it taps view objects by their hierarchy
 * paths, then checks what each job sends, what the views show and what the player's data holds.
 * The constructor lets the client come to rest, clears its exception list, and snapshots both the
 * player (a protobuf-net deep clone) and the frames already open. Dispose puts that snapshot back
 * and fails on any exception. Run is the request path: it hooks Client.Server.Answering so one
 * action's reply can be edited, performs the tap, and waits for that request to be handled.
 * Because every instance shares one program, the tests close what they open and Dispose closes the
 * rest.
 */
using System;
using System.Linq;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.UI;
using rpc;
using UnityEngine;
using view;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// The bag, item, equipment, gem, rune, glyph and artifact jobs, each from its view: a tap on the
    /// main view's button, a building's menu or another view's button (PlayerInput), through the
    /// sender, the server stand-in and the handler, to what the view shows and the client holds, on
    /// the configuration GameData.json gives. What the player holds besides the login's city a test
    /// gives him, and puts back.
    /// </summary>
    public class EquipmentTests : IDisposable
    {
        /// <summary>
        /// Configured gids the tests hand the player. Some tests also use gids a step above these
        /// (ItemGid + 2, EquipGid + 1, ArtifactGid + 2, FragmentGid + 1), and labels such as
        /// equip_30000002 show that views name an entry from its gid.
        /// </summary>
        const int ItemGid = 50000003;
        const int EquipGid = 30000001;
        const int GemGid = 55000001;
        const int BigGemGid = 55000002;
        const int RuneGid = 27000001;
        const int GlyphGid = 35000001;
        const int ArtifactGid = 31000001;
        const int FragmentGid = 32000001;
        const int ScrollGid = 34000001;
        /// <summary>
        /// Root object names, without the leading slash that Label, Shown and the other finders
        /// add. MainView ends in a slash so that callers can append a child path.
        /// </summary>
        const string Info = "EquipInfomationUI(Clone)";
        const string MainView = "MainUI(Clone)/Camera/Panel/";

        /// <summary>
        /// These are getters, so each use reads the current App.Game objects instead of a value
        /// cached when the class loaded.
        /// </summary>
        static GameClient Client { get { return GameClient.Shared; } }
        static GUIFrameMgr Frames { get { return App.Game.GUIFrameMgr; } }
        static DataSysUser User { get { return App.Game.DataSysMgr.DataSysUser; } }
        /// <summary>
        /// Items and Runes cast the result of GetDataSys. If the id ever maps to another data
        /// system type, the cast throws InvalidCastException.
        /// </summary>
        static DataSysItem Items { get { return (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM); } }
        static DataSysRune Runes { get { return (DataSysRune)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE); } }

        /// <summary>
        /// A separate copy of the player taken at construction. The tests change the live lists in
        /// place, so a plain reference would change along with them and leave Dispose nothing to
        /// restore.
        /// </summary>
        readonly PBViewUser player;
        /// <summary>
        /// The frames that were open before the test. Dispose closes only frames outside this set,
        /// so views an earlier run left open on purpose stay as they were.
        /// </summary>
        readonly GameFrameID[] open;
        /// <summary>
        /// Set true by OpenBag and false by CloseBag. If a test fails between the two, the main
        /// view's buttons are still expanded, and Dispose taps the expand button once to fold them.
        /// The field is static, and Dispose resets it to false.
        /// </summary>
        static bool expanded;

        /// <summary>
        /// Each test starts with the program at rest in the city, on its main view: the replies to
        /// what an earlier test sent handled, and the frames an earlier test left open closed.
        /// </summary>
        public EquipmentTests()
        {
            // Client is null when the program never started. Every test then fails here, before it
            // touches App.Game.
            Assert.NotNull(Client);
            // Lets the replies to an earlier test's requests be handled before the snapshot below.
            // Otherwise the snapshot could catch the player half updated, and Dispose would
            // restore that.
            Client.AtRest();
            // Cleared so the check at the end of Dispose counts only what this test throws.
            Client.Exceptions.Clear();
            // Serializes and reads back the whole player, so the copy shares no list or object
            // with the live one.
            player = ProtoBuf.Serializer.DeepClone(User.ViewUser);
            // Taken after AtRest, so frames that the pending replies open or close are already
            // settled.
            open = OpenFrames();
        }

        /// <summary>
        /// Checks every GameFrameID value against the manager, keeping the active ones in the
        /// enum's order. The list's length is the number of open frames; it is empty when none are
        /// open.
        /// </summary>
        static GameFrameID[] OpenFrames()
        {
            return Enum.GetValues(typeof(GameFrameID)).Cast<GameFrameID>().Where(id => Frames.IsActive((int)id)).ToArray();
        }

        /// <summary>
        /// Closes the frames the test left open and the main view's expanded buttons, takes back what
        /// it gave the drop list to show, and puts back the player's goods, hero, gold and mojo, for
        /// the tests that share the program; then checks that nothing was thrown since the test began.
        /// </summary>
        public void Dispose()
        {
            // Frames opened since the constructor are closed with DeActive(id, false), the same
            // call CoreTests uses to close a frame.
            foreach (GameFrameID id in OpenFrames().Except(open)) Frames.DeActive((int)id, false);
            // A single tap folds the expanded buttons back, since OpenBag tapped expand exactly
            // once for each true.
            if (expanded) PlayerInput.Tap(MainView + "BottomRight/ButtonExpand");
            expanded = false;
            ((LittleEmpire2.GameLogic.UI.LogicFrame.ArtifactAdventureListFrame)Frames.GetFrame((int)GameFrameID.ArtifactAdventureListFrame)).SetArtifactConfig(null);
            // The lists are refilled on the live object rather than replacing it, so whatever
            // already holds User.ViewUser keeps the same instance.
            PBViewUser now = User.ViewUser;
            // Each action clears one list of the live player and copies the snapshot's entries
            // into it. The snapshot's objects become the live entries, which is harmless because
            // player is not used after this instance is disposed.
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
                (to, from) => { to.scrolls.Clear(); to.scrolls.AddRange(from.scrolls); },
                (to, from) => { to.artSkill.Clear(); to.artSkill.AddRange(from.artSkill); },
            }) goods(now, player);
            // Gold and mojo are restored because several tests set gold to 1000 before spending
            // it.
            now.gold = player.gold;
            now.mojo = player.mojo;
            // Hero 1 is the hero that OpenHero, OpenEquipInformation and ShowHeroGlyphs change
            // (level, worn ids, glyph count). The snapshot's hero replaces the live entry at the
            // same index. First throws if the snapshot has no hero 1, and an index of -1 from
            // FindIndex throws on the indexer.
            PBViewHero hero = player.heroes.First(h => h.id == 1);
            now.heroes[now.heroes.FindIndex(h => h.id == 1)] = hero;
            ((DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR)).UpdateHero(hero);
            // The lists above were written directly, so the bag list, the rune quality map and the
            // carried runes are rebuilt from them afterwards. GiveEquip and the rune test do the
            // same after their own direct writes.
            Items.ReBuildBagList();
            Runes.ReBuildRuneQualityMap();
            Runes.RefreshCarruedRuneByViewUser();
            // Two frames let the views react to the restored data. Anything they throw then still
            // counts against this test.
            Client.RunFrames(2);
            // The message joins every logged exception, one per line, so the failure shows them
            // all at once.
            Assert.True(Client.Exceptions.Count == 0, string.Join("\n", Client.Exceptions));
        }

        /// <summary>The attribute's name as the views show it.</summary>
        static string Attr(string attr)
        {
            // Looks up the attribute's configuration and turns its nameId into text through
            // MultilanguageMgr. Expected labels are built with this, such as Attr("HP") + " +50",
            // so they hold in any language the configuration gives.
            return MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(attr).nameId);
        }

        /// <summary>
        /// Removes any equip with the same id first, so a repeated id, or one the login already
        /// holds, appears once. Unlike GiveGem, it also tells the item data system and rebuilds the
        /// bag, which the equipment views read.
        /// </summary>
        static PBViewEquip GiveEquip(long id, int level = 1, int gid = EquipGid)
        {
            User.ViewUser.equips.RemoveAll(e => e.id == id);
            PBViewEquip equip = new PBViewEquip { id = id, gid = gid, level = level };
            User.ViewUser.equips.Add(equip);
            Items.UpdateEquip(equip);
            Items.ReBuildBagList();
            return equip;
        }

        /// <summary>
        /// Adds the gem only to the player's list, replacing one with the same id. No data system
        /// is told, so views that read the list directly see it.
        /// </summary>
        static PBViewGem GiveGem(long id, int count)
        {
            User.ViewUser.gem.RemoveAll(g => g.id == id);
            PBViewGem gem = new PBViewGem { id = id, gid = GemGid, count = count };
            User.ViewUser.gem.Add(gem);
            return gem;
        }

        /// <summary>
        /// Builds the commonResponse.update that a reply carries. The fill callback adds the
        /// entries the client should overwrite, such as an equip with a new level.
        /// </summary>
        static PBViewUpdate Update(Action<PBViewUpdate> fill)
        {
            PBViewUpdate update = new PBViewUpdate();
            fill(update);
            return update;
        }

        /// <summary>
        /// Returns a changed deep copy of the hero for a reply. The live hero stays untouched until
        /// the client handles the reply, so an assertion afterwards shows that the client applied
        /// it rather than the test.
        /// </summary>
        static PBViewHero Changed(PBViewHero hero, Action<PBViewHero> change)
        {
            PBViewHero copy = ProtoBuf.Serializer.DeepClone(hero);
            change(copy);
            return copy;
        }

        /// <summary>
        /// The tap (press) whose request of the action the server receives, answered as answer says,
        /// and returns the request once the client has handled the reply.
        /// </summary>
        static PBBaseMessage Run(PBBaseMessage.Action action, Action press, Action<PBBaseMessage, PBBaseMessage> answer = null)
        {
            // WaitFor looks only at requests received after this mark, so an earlier request of
            // the same action, from this test or another, is not taken for this one.
            int mark = Client.ReceivedCount;
            // The log position before the press. NoErrors then checks only the lines written
            // during this Run.
            int log = Client.Log.Count;
            // The hook runs for each request the server answers, but it edits only the reply to
            // this action. Any other request the tap sends gets the default reply, as does this
            // action when answer is null.
            Client.Server.Answering = (request, reply) => { if (answer != null && request.action == action) answer(request, reply); };
            try
            {
                press();
                // Returns the request once the client has handled its reply, so the assertions
                // after Run see the updated data and views.
                PBBaseMessage sent = Client.WaitFor(action, mark);
                NoErrors(log);
                return sent;
            }
            finally
            {
                // Reset even when the press or an assertion fails, so a later Run or test is never
                // answered by this lambda.
                Client.Server.Answering = null;
            }
        }

        static void NoErrors(int log)
        {
            // "xception" matches both "Exception" and "exception" in a line. Lines starting
            // "PlayerInput:" come from a tap that could not be made, for example a path with no
            // object. Each such line is listed in the failure message.
            string[] errors = Client.Log.Skip(log).Where(line => line.Contains("xception") || line.Contains("PlayerInput:")).ToArray();
            Assert.True(errors.Length == 0, string.Join("\n", errors));
        }

        /// <summary>A finger's tap on the view's object (PlayerInput), then a frame.</summary>
        static void Tap(string path)
        {
            // Each Tap checks only the log lines written from here on. One frame is run after the
            // tap so the view can react before the next step reads it.
            int log = Client.Log.Count;
            PlayerInput.Tap(path);
            Client.RunFrames(1);
            NoErrors(log);
        }

        /// <summary>A press held over a frame, as a finger holds a button that acts on its release.</summary>
        static void Hold(string path)
        {
            // The leading slash anchors the path at a root object, as in every finder here. A
            // missing object fails with the path as its message, rather than a
            // NullReferenceException further on.
            GameObject go = GameObject.Find("/" + path);
            Assert.True(go != null, path);
            // A press held for one frame and then released, followed by eight frames for the
            // release's action. In the enhance test, two Holds take the weapon from level 1 to 3
            // (shown as Lv.4), and both go out later as one request with count 2.
            UICamera.Notify(go, "OnPress", true);
            Client.RunFrames(1);
            UICamera.Notify(go, "OnPress", false);
            Client.RunFrames(8);
        }

        static string Label(string path)
        {
            GameObject go = GameObject.Find("/" + path);
            Assert.True(go != null, path);
            // Reads the text even while the label is disabled. Shows is the reader that tells a
            // hidden label apart.
            return go.GetComponent<UILabel>().text;
        }

        /// <summary>What the label at the path shows, null while it isn't shown.</summary>
        static string Shows(string path)
        {
            GameObject go = GameObject.Find("/" + path);
            // Null when the object is missing or its UILabel is disabled. RunUntil loops compare
            // this with the text they wait for, so an empty cell that is still loading keeps them
            // waiting.
            return go == null || !go.GetComponent<UILabel>().enabled ? null : go.GetComponent<UILabel>().text;
        }

        static bool Shown(string path)
        {
            // GameObject.Find returns only active objects, so false means the object is missing or
            // hidden. Lock/Add and Equiped/Equip pairs are checked this way.
            return GameObject.Find("/" + path) != null;
        }

        static bool IsOpen(GameFrameID id)
        {
            return Frames.IsActive((int)id);
        }

        /// <summary>
        /// A tap on the city's building of the kind, then on its menu's button. The stand-in's
        /// physics finds no building under a finger, so the tap is the selection the operation
        /// mode makes of the building its ray hits.
        /// </summary>
        static void Menu(GlobalType type, string button)
        {
            ((BuildingOperationMgr)App.Game.LogicSceneMgr.OperationMgr).SelectBuilding(App.Game.LogicSceneMgr.GetFirstBuildingByType((int)type));
            // One frame lets the building menu appear after the selection, before its button is
            // tapped.
            Client.RunFrames(1);
            Tap("BuildingMenuSelect(Clone)/Camera/Anchor/Panel/MenuPos/" + button);
        }

        const string HeroInfo = "HeroInformationUI(Clone)/";

        /// <summary>The player's hero in its information, as the main view's hero button and the hero list's row open it.</summary>
        static PBViewHero OpenHero()
        {
            // The hero list opens from the main view's hero button. The first row's entry then
            // opens HeroInformationUI, the view HeroInfo paths point into.
            Tap(MainView + "BottomRight/ButtonHero");
            Tap("HeroListUI(Clone)/Panel/GridHero/item0/HeroItem(Clone)");
            // Returns the live hero object, so changes a test makes to it later show in the views.
            return User.ViewUser.heroes.First(h => h.id == 1);
        }

        static void CloseHero()
        {
            // The information closes before the list it was opened from, the reverse of the order
            // OpenHero used.
            Tap(HeroInfo + "Panel/Close");
            Tap("HeroListUI(Clone)/Close");
        }

        // The bag and items

        const string Bag = "BagUI(Clone)";
        /// <summary>
        /// The bag grid's first row, first cell. GiveItem leaves a single item, so the item a test
        /// gives lands in this cell.
        /// </summary>
        const string Cell = Bag + "/List/Grid/item0/Cell0";

        static PBViewItem GiveItem(long id, int gid, int count)
        {
            // Clears every item first, so the bag shows only this one. Dispose puts the player's
            // items back.
            User.ViewUser.items.Clear();
            PBViewItem item = new PBViewItem { id = id, gid = gid, count = count };
            User.ViewUser.items.Add(item);
            Items.ReBuildBagList();
            return item;
        }

        /// <summary>
        /// The bag, as the main view's bag button opens it (shown once the expand button is tapped),
        /// on the tab, once its first entry shows the icon.
        /// </summary>
        static void OpenBag(int tab, string icon)
        {
            // The bag button shows only once the expand button is tapped. expanded is set straight
            // after that tap, so Dispose folds the buttons back if a later step fails.
            Tap(MainView + "BottomRight/ButtonExpand");
            expanded = true;
            Tap(MainView + "BottomRight/ButtonInventroy");
            // Tab 0 is where the bag opens, so only other tabs are tapped.
            if (tab != 0) Tap(Bag + "/Tabs/Down" + tab);
            // The list fills over frames. Waiting until the first cell's icon sprite is the
            // expected one makes sure the right tab's entries have loaded before the test reads
            // them.
            Client.RunUntil(() => Shown(Cell + "/Icon") && GameObject.Find("/" + Cell + "/Icon").GetComponent<UISprite>().spriteName == icon);
        }

        /// <summary>The bag's close, and the main view's expand button back to its normal buttons.</summary>
        static void CloseBag()
        {
            // Asserts that the bag really closed, then taps expand again to restore the main
            // view's normal buttons and clear expanded.
            Tap(Bag + "/Close");
            Assert.False(IsOpen(GameFrameID.BagFrame));
            Tap(MainView + "BottomRight/ButtonExpand");
            expanded = false;
        }

        [Fact]
        public void BagTabShowsItsKindOfEntriesInRowsOfFourAndCloseLeavesTheItems()
        {
            // One gem of count 7 and one item of count 2. Opening on tab 0 then shows the item,
            // and tab 2 shows the gem.
            User.ViewUser.gem.Clear();
            GiveGem(406, 7);
            GiveItem(207, ItemGid, 2);
            OpenBag(0, "item_stamina");

            Tap(Bag + "/Tabs/Down2");
            Client.RunUntil(() => Shows(Cell + "/Num") == "7");
            // The filter follows the tab. Up2 is shown and Up0 is not, so only the tapped tab
            // looks raised.
            Assert.Equal(BagFrame.EBagFilterType.eGem, BagFrame.currentFilter);
            Assert.True(Shown(Bag + "/Tabs/Up2"));
            Assert.False(Shown(Bag + "/Tabs/Up0"));
            // A second cell or row would mean an entry other than the single gem.
            Assert.False(Shown(Bag + "/List/Grid/item0/Cell1"));
            Assert.False(Shown(Bag + "/List/Grid/item1"));
            CloseBag();
            // Closing the bag puts the filter back to items, so the next opening starts on tab 0.
            Assert.Equal(BagFrame.EBagFilterType.eItem, BagFrame.currentFilter);
        }

        [Fact]
        public void SortBagSendsTheSortTypeAndThePlayerHoldsTheBagInTheServersOrder()
        {
            // Two items are given in order 208 then 209. The reply lists them as 209 then 208, and
            // the final assertion shows the client takes the server's order.
            GiveItem(208, ItemGid, 2);
            User.ViewUser.items.Add(new PBViewItem { id = 209, gid = ItemGid + 2, count = 3 });
            OpenBag(0, "item_stamina");
            PBBaseMessage sent = Run(PBBaseMessage.Action.ACT_RESORT_BAG, () => Tap(Bag + "/Sort"),
                (request, reply) => reply.ACT_RESORT_BAG.commonResponse.city = new PBViewUser { hasItems = true, items = { new PBViewItem { id = 209, gid = ItemGid + 2, count = 3 }, new PBViewItem { id = 208, gid = ItemGid, count = 2 } } });

            // The request carries only the sort type. The new order comes from the reply's city
            // items.
            Assert.Equal(1, sent.ACT_RESORT_BAG.request.type);
            Assert.Equal(new long[] { 209, 208 }, User.ViewUser.items.Select(i => i.id));
            Assert.True(IsOpen(GameFrameID.BagFrame));
            CloseBag();
        }

        [Fact]
        public void UseSendsOneOfAnItemAndAsksTheCountOfOneUsedSeveral()
        {
            // Used one at a time: sent at once.
            GiveItem(201, ItemGid + 2, 2);
            OpenBag(0, "item_stamina");
            PBBaseMessage one = Run(PBBaseMessage.Action.itemUse, () => Tap(Cell + "/ItemUse"),
                (request, reply) => reply.itemUse.commonResponse.update = Update(u => u.items.Add(new PBViewItem { id = 201, gid = ItemGid + 2, count = 1 })));

            Assert.Equal(201, one.itemUse.request.userItemId);
            Assert.Equal(1, one.itemUse.request.count);
            Assert.Equal(1, User.ViewUser.items.Find(i => i.id == 201).count);
            // One left shows no number.
            Client.RunUntil(() => Shows(Cell + "/Num") == "");
            CloseBag();

            // Used several at once: the count, up to what is held (the third tap finds it there).
            GiveItem(205, ItemGid + 3, 3);
            OpenBag(0, "item_stamina");
            Tap(Cell + "/ItemUse");
            for (int i = 0; i < 3; i++) Tap("UseCountUI(Clone)/AddOne");
            Assert.Equal("3", Label("UseCountUI(Clone)/Num"));
            PBBaseMessage several = Run(PBBaseMessage.Action.itemUse, () => Tap("UseCountUI(Clone)/Confirm"));

            Assert.Equal(205, several.itemUse.request.userItemId);
            Assert.Equal(3, several.itemUse.request.count);
            // Confirm closes the count view as well as sending the request.
            Assert.False(IsOpen(GameFrameID.UseCountFrame));
            CloseBag();
        }

        [Fact]
        public void SellASingleItemSendsItAtOnceAndSeveralAskTheCount()
        {
            // A single held item sells at once with count 1, without the count view.
            GiveItem(202, ItemGid, 1);
            OpenBag(0, "item_stamina");
            PBBaseMessage one = Run(PBBaseMessage.Action.itemSell, () => Tap(Cell + "/ItemUse"));
            Assert.Equal(202, one.itemSell.request.userItemId);
            Assert.Equal(1, one.itemSell.request.count);
            CloseBag();

            GiveItem(203, ItemGid, 3);
            OpenBag(0, "item_stamina");
            Tap(Cell + "/ItemUse");
            // SellItem is true while the count view is open for selling, and false again once
            // Confirm has sent the sale.
            Assert.True(UseCountFrame.SellItem);
            Tap("UseCountUI(Clone)/AddOne");
            // After one AddOne the count is 2, and the price label shows this configured text key.
            Assert.Equal("text_2042", Label("UseCountUI(Clone)/SellPrice"));
            PBBaseMessage several = Run(PBBaseMessage.Action.itemSell, () => Tap("UseCountUI(Clone)/Confirm"));
            Assert.Equal(203, several.itemSell.request.userItemId);
            Assert.Equal(2, several.itemSell.request.count);
            Assert.False(UseCountFrame.SellItem);
            CloseBag();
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
            // The confirm opens at 1, and Increase moves it to 2. The reply then leaves 1 of the 3
            // held.
            Assert.Equal("1", Label("ItemConfirmUI(Clone)/Num"));
            Tap("ItemConfirmUI(Clone)/Increase");
            Assert.Equal("2", Label("ItemConfirmUI(Clone)/Num"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.itemSell, () => Tap("ItemConfirmUI(Clone)/Confirm"),
                (request, reply) => reply.itemSell.commonResponse.update = Update(u => u.items.Add(new PBViewItem { id = 204, gid = ItemGid, count = 1 })));

            Assert.Equal(204, sent.itemSell.request.userItemId);
            Assert.Equal(ItemGid, sent.itemSell.request.gid);
            Assert.Equal(2, sent.itemSell.request.count);
            Assert.False(IsOpen(GameFrameID.ItemConfirmFrame));
            Assert.Equal(1, User.ViewUser.items.Find(i => i.id == 204).count);
            CloseBag();
        }

        [Fact]
        public void EachKindsIconInTheBagShowsItsInformation()
        {
            GiveItem(206, ItemGid, 2);
            // 502 (ArtifactGid + 1, count 1) shows on tab 3 as an artifact. 503 (ArtifactGid + 2,
            // count 4) shows on tab 4 as a material, named artifact_31000003.
            User.ViewUser.artifacts.Add(new PBViewHeroArtifact { id = 502, gid = ArtifactGid + 1, count = 1 });
            User.ViewUser.artifacts.Add(new PBViewHeroArtifact { id = 503, gid = ArtifactGid + 2, count = 4 });
            User.ViewUser.heroArtFragments.Clear();
            // The fragment list holds just this entry of 3, so tab 5's first cell shows "3/5".
            User.ViewUser.heroArtFragments.Add(new PBViewArtifactFragment { gid = FragmentGid + 1, count = 3 });

            // An item: its description and count.
            OpenBag(0, "item_stamina");
            Tap(Cell + "/Icon");
            Assert.Equal("item_50000003", Label("ItemInteractionUI(Clone)/Name"));
            Assert.Equal("text_524", Label("ItemInteractionUI(Clone)/Num"));
            Tap("ItemInteractionUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.ItemInteractionFrame));
            CloseBag();

            // An artifact: its information.
            OpenBag(3, "artifact_2");
            Tap(Cell + "/Icon");
            Assert.Equal("artifact_31000002", Label("ArtifactInfoUI(Clone)/Title"));
            // Its compose button goes to the artifact workshop's synthesis.
            Assert.Equal("text_912", Label("ArtifactInfoUI(Clone)/Middle/Text"));
            // The artifact information's middle button opens the workshop's synthesis on top of
            // it. Both are closed, in reverse order.
            Tap("ArtifactInfoUI(Clone)/Middle");
            Assert.True(IsOpen(GameFrameID.ArtifactSynthesisFrame));
            Tap("ArtifactSynthesisUI(Clone)/Close");
            Tap("ArtifactInfoUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.ArtifactInfoFrame));
            CloseBag();

            // A material of artifacts: its description.
            OpenBag(4, "material_1");
            Tap(Cell + "/Icon");
            Assert.Equal("artifact_31000003", Label("ArtifactMaterialInfoUI(Clone)/Name"));
            Assert.Equal("material_info", Label("ArtifactMaterialInfoUI(Clone)/Description"));
            // The material's information hides its Count object.
            Assert.False(Shown("ArtifactMaterialInfoUI(Clone)/Count"));
            Tap("ArtifactMaterialInfoUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.ArtifactMaterialInfoFrame));
            CloseBag();

            // A fragment of an artifact (a scroll's fragments are combined, not kept in the bag):
            // where it drops.
            OpenBag(5, "fragment_2");
            Assert.Equal("3/5", Label(Cell + "/Fragments"));
            Tap(Cell + "/Icon");
            Assert.Equal("fragment_32000002", Label("ArtifactAdventureListUI(Clone)/Name"));
            // The drop list shows the held count, 3, as it was given above.
            Assert.Equal("3", Label("ArtifactAdventureListUI(Clone)/Count"));
            Assert.Equal("text_1125", Label("ArtifactAdventureListUI(Clone)/Description"));
            Tap("ArtifactAdventureListUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.ArtifactAdventureListFrame));
            CloseBag();
        }

        // Equipment

        /// <summary>
        /// The player's hero, at level 10, wearing the equips (weapon, cloth, ...), and the information
        /// of the first as the hero's weapon slot opens it.
        /// </summary>
        static void OpenEquipInformation(params PBViewEquip[] worn)
        {
            // Hero 1 at level 10 with up to five worn equips. These fields are set before OpenHero
            // so the information reads them when it opens.
            PBViewHero hero = User.ViewUser.heroes.First(h => h.id == 1);
            hero.level = 10;
            // The ids are padded with five zeros and the first five are taken, so unworn slots get
            // 0. For example, one equip with id 306 gives 306, 0, 0, 0, 0.
            long[] ids = worn.Select(e => e.id).Concat(new long[5]).ToArray();
            hero.weaponId = ids[0];
            hero.clothId = ids[1];
            hero.armetId = ids[2];
            hero.decorationLeftId = ids[3];
            hero.decorationRightId = ids[4];
            OpenHero();
            // The weapon slot opens the information of the equip in ids[0].
            Tap(HeroInfo + "InfoPanel/bg/hero/HeroEquip/Weapon");
            Assert.True(IsOpen(GameFrameID.EquipInformationFrame));
        }

        static void CloseEquipInformation()
        {
            // Closes the equip information, then the hero views beneath it.
            Tap(Info + "/Close");
            Assert.False(IsOpen(GameFrameID.EquipInformationFrame));
            CloseHero();
        }

        [Fact]
        public void EnhanceTapsGoAsOneRequestWhenTheEquipSwitchesOrTheInformationCloses()
        {
            // Weapon 301 at level 1 and equip 302 at level 4, both worn, so the Right button can
            // switch from one to the other.
            PBViewEquip weapon = GiveEquip(301, 1);
            GiveEquip(302, 4);
            User.ViewUser.gold = 1000;
            OpenEquipInformation(weapon, Items.GetEquip(302));

            Hold(Info + "/Strength");
            Hold(Info + "/Strength");
            Assert.Equal("Lv.4", Label(Info + "/Level"));
            // Switching equip sends the held-up enhances as one request: key 301, target level 3,
            // count 2. The label follows the next equip, 302 at level 4, shown as Lv.5. The
            // default reply leaves gold at 980.
            PBBaseMessage switched = Run(PBBaseMessage.Action.equipEnhance, () => Tap(Info + "/Right"));

            Assert.Equal(301, switched.equipEnhance.request.key);
            Assert.Equal(3, switched.equipEnhance.request.level);
            Assert.Equal(2, switched.equipEnhance.request.count);
            Assert.Equal("Lv.5", Label(Info + "/Level"));
            Assert.Equal(980, User.ViewUser.gold);

            for (int i = 0; i < 3; i++) Hold(Info + "/Strength");
            // Three more holds take 302 from 4 to 7. Closing the information sends them as one
            // request, and the reply confirms level 7.
            PBBaseMessage closed = Run(PBBaseMessage.Action.equipEnhance, () => Tap(Info + "/Close"),
                (request, reply) => reply.equipEnhance.commonResponse.update = Update(u => u.equips.Add(new PBViewEquip { id = 302, gid = EquipGid, level = 7 })));

            Assert.Equal(302, closed.equipEnhance.request.key);
            Assert.Equal(7, closed.equipEnhance.request.level);
            Assert.Equal(3, closed.equipEnhance.request.count);
            Assert.Equal(7, Items.GetEquip(302).level);
            Assert.False(IsOpen(GameFrameID.EquipInformationFrame));
            CloseHero();
        }

        [Fact]
        public void UpgradeSendsTheEquipAndShowsTheEvolvedOne()
        {
            // Level 10 with a gem in slot 0. The reply's newEquip carries gid EquipGid + 1 for the
            // same id.
            PBViewEquip equip = GiveEquip(306, 10);
            equip.slot0Gid = GemGid;
            OpenEquipInformation(equip);

            PBBaseMessage sent = Run(PBBaseMessage.Action.equipUpgrade, () => Tap(Info + "/Upgrade"),
                (request, reply) => reply.equipUpgrade.response.newEquip = new PBViewEquip { id = 306, gid = EquipGid + 1, level = 10 });

            Assert.Equal(306, sent.equipUpgrade.request.key);
            Assert.Equal("equip_30000002", Label(Info + "/EquipName"));
            // The evolve confirm shows the old and new names, and tapping its root object closes
            // it.
            Assert.Equal("equip_30000001", Label("EquipEvolveConfirmUI(Clone)/Before/EquipName"));
            Assert.Equal("equip_30000002", Label("EquipEvolveConfirmUI(Clone)/After/EquipName"));
            Tap("EquipEvolveConfirmUI(Clone)");
            Assert.False(IsOpen(GameFrameID.EquipEvolveConfirmFrame));
            CloseEquipInformation();
        }

        [Fact]
        public void EquipListShowsTheWeaponsAndOneOpensItsInformation()
        {
            // The equips are cleared, so the weapon tab shows only 311. Its level 3 is shown as
            // Lv.4.
            User.ViewUser.equips.Clear();
            GiveEquip(311, 3);
            Menu(GlobalType.Forgingshop, "ButtonFeature");
            Tap("EquipUI(Clone)/Tabs/Weapon");
            Client.RunUntil(() => Shown("EquipUI(Clone)/Contents/All/Grid/item0/Cell0") && Label("EquipUI(Clone)/Contents/All/Grid/item0/Cell0/Level") != "");
            Assert.Equal("Lv.4", Label("EquipUI(Clone)/Contents/All/Grid/item0/Cell0/Level"));
            Assert.False(Shown("EquipUI(Clone)/Contents/All/Grid/item0/Cell1"));

            Tap("EquipUI(Clone)/Contents/All/Grid/item0/Cell0");

            // Opened from the list rather than from a hero, the information holds 311 and shows no
            // Change button.
            Assert.Equal(311, EquipInformationFrame.viewEquip.id);
            Assert.Equal("Lv.4", Label(Info + "/Level"));
            Assert.False(Shown(Info + "/Change"));
            Tap(Info + "/Close");
            Tap("EquipUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.EquipFrame));
        }

        // Gems

        [Fact]
        public void InlayShowsTheEquipWithItsGemInTheOpenFrames()
        {
            PBViewEquip equip = GiveEquip(401);
            // Only gem 402, a single one of GemGid, is left to offer, so the confirm shows that
            // gem with Num 1.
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
            Assert.False(IsOpen(GameFrameID.GemInlayConfirmFrame));
            Assert.Equal(GemGid, EquipInformationFrame.viewEquip.slot0Gid);
            Assert.Equal("", Label(Info + "/GemParent/Gem0/MainText"));
            Assert.Equal(Attr("HP") + " +50", Label(Info + "/AttTween"));

            // The equip's gem inlay shows its slots, the first with the gem.
            Tap(Info + "/Inlay");
            Assert.False(IsOpen(GameFrameID.EquipInformationFrame));
            Assert.Equal("equip_30000001", Label("GemInlayUI(Clone)/EquipName"));
            Assert.Equal("Lv.2", Label("GemInlayUI(Clone)/Level"));
            Assert.Equal(Attr("HP") + "+50", Label("GemInlayUI(Clone)/Slot0/Att"));
            Assert.True(Shown("GemInlayUI(Clone)/Slot0/Gem"));
            Tap("GemInlayUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.GemInlayFrame));
            CloseHero();
        }

        [Fact]
        public void UninlayClosesTheChooserAndShowsTheEquipWithoutItsGem()
        {
            PBViewEquip equip = GiveEquip(404);
            equip.slot0Gid = GemGid;
            OpenEquipInformation(equip);
            Assert.Equal("", Label(Info + "/GemParent/Gem0/MainText"));

            // Tapping a filled slot opens the gem chooser, and its Unload entry sends the uninlay
            // for slot 0.
            Tap(Info + "/Slot0");
            Assert.True(IsOpen(GameFrameID.GemChooseFrame));
            PBBaseMessage sent = Run(PBBaseMessage.Action.gemUnInlay, () => Tap("GemChooseUI(Clone)/All/Grid/Unload(Clone)"),
                (request, reply) => reply.gemUnInlay.commonResponse.update = Update(u => u.equips.Add(new PBViewEquip { id = 404, gid = EquipGid, level = 1 })));

            Assert.Equal(404, sent.gemUnInlay.request.equipId);
            Assert.Equal(new[] { 0 }, sent.gemUnInlay.request.slot);
            Assert.False(IsOpen(GameFrameID.GemChooseFrame));
            Assert.Equal(0, EquipInformationFrame.viewEquip.slot0Gid);
            // With the slot empty again, the slot's prompt text returns.
            Assert.NotEqual("", Label(Info + "/GemParent/Gem0/MainText"));
            CloseEquipInformation();
        }

        [Fact]
        public void AcquireStackSynthesisPopsOneCrumbAReply()
        {
            User.ViewUser.gem.Clear();
            // The player holds three GemGid gems and 1000 gold. On equip gid EquipGid + 2, slot 0
            // then offers a synthesis ("gem_can_syn") instead of an inlay.
            GiveGem(405, 3);
            User.ViewUser.gold = 1000;
            PBViewEquip equip = GiveEquip(406, 1, EquipGid + 2);
            OpenEquipInformation(equip);
            Assert.Equal("gem_can_syn", Label(Info + "/GemParent/Gem0/MainText"));

            Tap(Info + "/GemParent/Gem0");
            Assert.Equal("gem_55000002", Label("GemAcquireStackUI(Clone)/MainGem/Name"));
            Assert.Equal("3/3", Label("GemAcquireStackUI(Clone)/GemSyn/Gems/GemSynItem(Clone)/Num"));
            // The reply creates gem 407 of BigGemGid. The stack view closes, and the inlay confirm
            // offers the new gem for the slot.
            PBBaseMessage sent = Run(PBBaseMessage.Action.gemSynthesis, () => Tap("GemAcquireStackUI(Clone)/Synthesis"),
                (request, reply) => reply.gemSynthesis.commonResponse.create = new PBViewCreate { gems = { new PBViewGem { id = 407, gid = BigGemGid, count = 1 } } });

            Assert.Equal(BigGemGid, sent.gemSynthesis.request.gid);
            Assert.False(IsOpen(GameFrameID.GemAcquireStatckFrame));
            // The new gem, offered for the slot.
            Assert.Equal("gem_55000002", Label("GemInlayConfirmUI(Clone)/Name"));
            // Sent with the default reply. The request names equip 406 and the gem 407 that the
            // previous reply created.
            PBBaseMessage inlaid = Run(PBBaseMessage.Action.gemInlay, () => Tap("GemInlayConfirmUI(Clone)/Inlay"));
            Assert.Equal(406, inlaid.gemInlay.request.equipId);
            Assert.Equal(new long[] { 407 }, inlaid.gemInlay.request.gemId);
            Assert.False(IsOpen(GameFrameID.GemInlayConfirmFrame));
            CloseEquipInformation();
        }

        [Fact]
        public void GemSynthesisAsksTheCountAndSendsARequestAGem()
        {
            User.ViewUser.gem.Clear();
            // Seven GemGid gems. The cost label reads "7 / 3", and one AddOne takes the count to 2
            // with a total of 200.
            GiveGem(403, 7);
            User.ViewUser.gold = 1000;
            Menu(GlobalType.GemFactory, "ButtonFeature");

            Tap("GemUI(Clone)/All/Grid/GemItem(Clone)");
            Assert.Equal("7 / 3", Label("GemUI(Clone)/Synthesis/CostNum"));
            Assert.Equal("gem_55000002", Label("GemUI(Clone)/Synthesis/AfterName"));
            Tap("GemUI(Clone)/Synthesis/Synthesize");
            Tap("UseCountUI(Clone)/AddOne");
            Assert.Equal("2", Label("UseCountUI(Clone)/Num"));
            Assert.Equal("200", Label("UseCountUI(Clone)/TotalCost"));
            // A second mark, separate from the one Run takes, so every gemSynthesis request the
            // confirm sends is counted: one per gem, two here.
            int mark = Client.ReceivedCount;
            PBBaseMessage sent = Run(PBBaseMessage.Action.gemSynthesis, () => Tap("UseCountUI(Clone)/Confirm"));

            Assert.Equal(2, Client.Requests(PBBaseMessage.Action.gemSynthesis, mark).Count);
            Assert.Equal(BigGemGid, sent.gemSynthesis.request.gid);
            Assert.False(IsOpen(GameFrameID.UseCountFrame));
            Tap("GemUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.GemFrame));
        }

        [Fact]
        public void GemFragmentsEnoughSynthesizeTheirGem()
        {
            User.ViewUser.gemFragment.Clear();
            // Six fragments of the gem's fragment gid make the gem available. The reply leaves 1,
            // and the row's label then reads "1/5".
            User.ViewUser.gemFragment.Add(new PBViewGemFragment { gid = 56000001, count = 6 });
            Menu(GlobalType.Forgingshop, "ButtonFeature2");
            const string row = "EquipFragmentUI(Clone)/Scroll/Grid/Item(Clone)";
            Assert.Equal("text_76", Label(row + "/Number"));

            PBBaseMessage sent = Run(PBBaseMessage.Action.gemFragmentSynthesis, () => Tap(row + "/Bar"),
                (request, reply) => reply.gemFragmentSynthesis.commonResponse.update = Update(u => u.gemFragment.Add(new PBViewGemFragment { gid = 56000001, count = 1 })));

            Assert.Equal(GemGid, sent.gemFragmentSynthesis.request.gid);
            Assert.Equal("1/5", Label(row + "/Number"));
            Tap("EquipFragmentUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.EquipFragmentFrame));
        }

        // Runes

        const string Prepare = "FightHeroPrepareUI(Clone)/";

        [Fact]
        public void RuneChosenAtTheHeroPrepareIsSentAndItsSlotShowsIt()
        {
            // The first level's hero prepare, from the main view's adventure button, the map's
            // previous chapter (it opens at the player's last level, GameData.json's second chapter),
            // the level and its information's fight button.
            Tap(MainView + "BottomLeft/ButtonInstance");
            // The map opens behind a fade, so the test waits until the fade frame has closed
            // before tapping.
            Client.RunUntil(() => IsOpen(GameFrameID.AdventureMapFrame) && !IsOpen(GameFrameID.FadingFrame));
            Tap("AdventureMapUI(Clone)/PrevChapter");
            Tap("AdventureMapUI(Clone)/LevelMap/Chapter0/LevelButton-89000001");
            Tap("AdventureLevelInfo(Clone)/Panel/FightButton");
            // Two frames for the hero prepare view to open, with its first rune slot empty.
            Client.RunFrames(2);
            Assert.False(Shown(Prepare + "Runes/0/Icon"));

            Tap(Prepare + "Runes/0");
            // The chooser's first tab, attack, holds the rune of attack, as the rune list's does.
            Client.RunUntil(() => Shows("RuneChooseUI(Clone)/List/Grid/item0/Item0/Name") == "rune_27000001");
            Tap("RuneChooseUI(Clone)/List/Grid/item0/Item0");
            Assert.True(Shown("RuneChooseUI(Clone)/Selected/Rune0"));
            // The reply's city both holds the rune and carries it. The data system's EquipedRune
            // and the slot's icon follow that list.
            PBBaseMessage sent = Run(PBBaseMessage.Action.EquipRune, () => Tap("RuneChooseUI(Clone)/Confirm"),
                (request, reply) => reply.equipRune.commonResponse.city = new PBViewUser { hasUserRune = true, runes = { new PBViewUserRune { runeGid = RuneGid, quality = 0 } }, carryRune = { RuneGid } });

            Assert.Equal(new[] { RuneGid }, sent.equipRune.request.runeGid);
            Assert.False(IsOpen(GameFrameID.RuneChooseFrame));
            Assert.Equal(new[] { RuneGid }, Runes.EquipedRune);
            Assert.True(Shown(Prepare + "Runes/0/Icon"));
            Assert.Equal("rune_1", GameObject.Find("/" + Prepare + "Runes/0/Icon").GetComponent<UISprite>().spriteName);

            Tap(Prepare + "CloseButton");
            Assert.False(IsOpen(GameFrameID.FightHeroPrepare));
            // The level information may still be open under the prepare view, so it is closed only
            // if it is.
            if (IsOpen(GameFrameID.AdventureLevelInfoFrame)) Tap("AdventureLevelInfo(Clone)/Panel/CloseButton");
            Tap("AdventureMapUI(Clone)/Close");
            Client.RunUntil(() => !IsOpen(GameFrameID.AdventureMapFrame) && !IsOpen(GameFrameID.FadingFrame));
        }

        [Fact]
        public void ARecruitedHeroActivatesItsRuneWhichTheRuneListAndInformationShow()
        {
            // The player without the rune of his hero, whom the tavern's free recruit draws again.
            User.ViewUser.runes.Clear();
            Runes.ReBuildRuneQualityMap();
            Menu(GlobalType.HeroTavern, "ButtonFeature");
            Run(PBBaseMessage.Action.RecruitHero, () => Tap("BistroUI(Clone)/NormalRoot/Root/1"), (request, reply) =>
            {
                // The reply's city gives the rune at quality 2, and the reward gives the hero.
                reply.recruitHero.commonResponse.city = new PBViewUser { hasUserRune = true, runes = { new PBViewUserRune { runeGid = RuneGid, quality = 2 } } };
                reply.recruitHero.response.rewards.Add(new PBViewUserReward { id = 1, type = 20000001, count = 1 });
            });
            // The lottery shows the hero (5 s), its confirm flies the camera round the tavern and
            // back, and the tavern's close ends the recruit.
            Client.RunUntil(() => Shown("BistroLotteryUI(Clone)/Buttons/Confirm"));
            Tap("BistroLotteryUI(Clone)/Buttons/Confirm");
            // The camera's flight must end before the tavern's close is tapped, and again before
            // the rune views are read.
            Client.CameraAtRest();
            Tap("BistroUI(Clone)/NormalRoot/Root/Close");
            Client.CameraAtRest();

            // After the recruit, the rune activation view lists the new rune. ShowAll closes it
            // and opens the rune list.
            Client.RunUntil(() => Shows("RunesActiveUI(Clone)/List/Grid/item0/Name") == "rune_27000001");
            Tap("RunesActiveUI(Clone)/ShowAll");
            Assert.False(IsOpen(GameFrameID.RuneActiveFrame));
            // The list's first tab, attack, holds the rune of attack at its quality.
            Client.RunUntil(() => Shown("RuneUI(Clone)/List/Grid/item0/Att0") && Label("RuneUI(Clone)/List/Grid/item0/Name") != "");
            Assert.Equal("rune_27000001", Label("RuneUI(Clone)/List/Grid/item0/Name"));
            Assert.Equal(Attr("ATTACK") + "+30", Label("RuneUI(Clone)/List/Grid/item0/Att0"));

            Tap("RuneUI(Clone)/List/Grid/item0");
            Assert.Equal("rune_27000001", Label("RuneInformationUI(Clone)/Name"));
            // The information's list fills over frames; the test waits until its fourth row has a
            // description.
            Client.RunUntil(() => Shown("RuneInformationUI(Clone)/List/Grid/item3") && Label("RuneInformationUI(Clone)/List/Grid/item3/AttDesc") != "");
            Tap("RuneInformationUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.RuneInformationFrame));
            Tap("RuneUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.RuneFrame));
        }

        // Glyphs

        static PBViewGlyph GiveGlyph(long id, params int[] affixes)
        {
            // Replaces any glyph with the same id. Each affix gid gets the value 5, and the two
            // lists grow in step, so index i of one matches index i of the other.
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

        const string HeroGlyphs = HeroInfo + "Glyph/";

        /// <summary>The player's hero with that many glyph slots open, in its information's glyph panel (the hero's glyph button).</summary>
        static PBViewHero ShowHeroGlyphs(int slotsOpen)
        {
            // The slot count is set before the hero opens, so the glyph panel draws that many
            // slots open.
            User.ViewUser.heroes.First(h => h.id == 1).glyphCount = slotsOpen;
            PBViewHero hero = OpenHero();
            Tap(HeroInfo + "InfoPanel/bg/shuxing/Btn/BtnGlyph");
            return hero;
        }

        [Fact]
        public void GlyphSlotOpensForItsGoldAndShowsOpen()
        {
            User.ViewUser.gold = 1000;
            // With no slot open, Slot1 shows its Lock and not its Add.
            PBViewHero hero = ShowHeroGlyphs(0);
            Assert.True(Shown(HeroGlyphs + "Slot1/Lock"));
            Assert.False(Shown(HeroGlyphs + "Slot1/Add"));

            Tap(HeroGlyphs + "Slot1");
            Assert.Equal("text_1873", Label("CommonDialogUI(Clone)/Desc"));
            // The reply raises the hero's glyph count to 1 through a changed copy. The client's
            // count and the slot's Lock/Add then follow it.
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
            PBViewHero hero = ShowHeroGlyphs(1);
            Assert.True(Shown(HeroGlyphs + "Slot1/Add"));

            // The open slot's glyphs that fit it: the player's two, of two types.
            Tap(HeroGlyphs + "Slot1");
            Client.RunUntil(() => Shows("GlyphSelectUI(Clone)/Glyphs/List/Grid/item0/Item0/Name") == "glyph_35000001");
            Assert.Equal("glyph_35000002", Shows("GlyphSelectUI(Clone)/Glyphs/List/Grid/item0/Item1/Name"));
            // The reply puts glyph 1 on the hero's slot 1, and the slot then shows the glyph
            // instead of Add.
            PBBaseMessage sent = Run(PBBaseMessage.Action.GlyphOperation, () => Tap("GlyphSelectUI(Clone)/Glyphs/List/Grid/item0/Item0"),
                (request, reply) => reply.glyphOperation.commonResponse.update = Update(u => u.glyphs.Add(new PBViewGlyph { id = 1, gid = GlyphGid, heroId = hero.id, slot = 1 })));

            Assert.Equal(PBGlyphOperationMessage.Operation.PB_EQUIP, sent.glyphOperation.request.operation);
            Assert.Equal(hero.id, sent.glyphOperation.request.heroId);
            Assert.Equal(1, sent.glyphOperation.request.slot);
            Assert.Equal(1, sent.glyphOperation.request.glyphId);
            Assert.True(Shown(HeroGlyphs + "Slot1/Glyph"));
            Assert.False(Shown(HeroGlyphs + "Slot1/Add"));
            Tap("GlyphSelectUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.GlyphSelectFrame));
            CloseHero();
        }

        [Fact]
        public void GlyphFragmentsEnoughCombineAndTheClientHoldsTheGlyph()
        {
            User.ViewUser.glyphFragments.Clear();
            // Ten fragments, shown as "10/10". The reply creates glyph 604 and sets the fragments
            // to 0, and the row then reads "0/10".
            User.ViewUser.glyphFragments.Add(new PBViewGlyphFragment { gid = 36000001, count = 10 });
            ShowHeroGlyphs(1);
            Tap(HeroGlyphs + "Slot1");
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
            CloseHero();
        }

        [Fact]
        public void GlyphPolishRollsNewAffixesAndSaveKeepsThem()
        {
            GiveGlyph(605, 37000001, 37000002);
            // Placing the glyph on hero 1's slot 1 makes a tap on the slot open the glyph's
            // information instead of the select view.
            User.ViewUser.glyphs.Single(g => g.id == 605).heroId = 1;
            User.ViewUser.glyphs.Single(g => g.id == 605).slot = 1;
            ShowHeroGlyphs(1);
            // The hero's glyph: its information, then its polish.
            Tap(HeroGlyphs + "Slot1");
            Assert.Equal("glyph_35000001", Label("GlyphInformationUI(Clone)/Name"));
            Assert.Equal(Attr("HP") + "+20", Label("GlyphInformationUI(Clone)/Basic/Att0"));
            Tap("GlyphInformationUI(Clone)/Polish");
            Client.RunFrames(1);
            Assert.Equal("affix_37000001", Label("GlyphPolishUI(Clone)/Left/Affix0/Title"));

            // Tapping Affix0 locks it, so the polish request carries lock index 0.
            Tap("GlyphPolishUI(Clone)/Left/Affix0");
            PBBaseMessage polished = Run(PBBaseMessage.Action.GlyphOperation, () => Tap("GlyphPolishUI(Clone)/PolishReCast"),
                (request, reply) =>
                {
                    // The reply's new affixes use the same gids with values 5 and 40. The right
                    // panel shows the second as "+40", with the locked first still marked.
                    reply.glyphOperation.response.affixGids.AddRange(new[] { 37000001, 37000002 });
                    reply.glyphOperation.response.affixValues.AddRange(new[] { 5, 40 });
                });
            Assert.Equal(PBGlyphOperationMessage.Operation.PB_POLISH, polished.glyphOperation.request.operation);
            Assert.Equal(605, polished.glyphOperation.request.glyphId);
            Assert.Equal(new[] { 0 }, polished.glyphOperation.request.lockAffixIndexs);
            Assert.Equal("+40", Label("GlyphPolishUI(Clone)/Right/Affix1/Val"));
            Assert.True(Shown("GlyphPolishUI(Clone)/Right/Affix0/Lock"));

            // Saving sends the confirm for the same glyph and hides the right panel of rolled
            // affixes.
            PBBaseMessage saved = Run(PBBaseMessage.Action.GlyphOperation, () => Tap("GlyphPolishUI(Clone)/Save"));
            Assert.Equal(PBGlyphOperationMessage.Operation.PB_CONFIRM, saved.glyphOperation.request.operation);
            Assert.Equal(605, saved.glyphOperation.request.glyphId);
            Assert.False(Shown("GlyphPolishUI(Clone)/Right"));
            Tap("GlyphPolishUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.GlyphUpgradeFrame));
            Tap("GlyphInformationUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.HeroGlyphInfoFrame));
            CloseHero();
        }

        // Artifacts

        const string ArtifactRow = "ArtifactSingleList(Clone)/List/Grid/item0";

        [Fact]
        public void ArtifactListWearsTheHerosArtifactAndEnhancesIt()
        {
            User.ViewUser.gold = 1000;
            // Gold 1000 covers the enhance below. The artifact slot lists the artifacts
            // recommended for the hero.
            PBViewHero hero = OpenHero();
            // The hero's artifact slot: the artifacts recommended for the hero.
            Tap(HeroInfo + "InfoPanel/bg/hero/HeroEquip/Artifact");
            Client.RunUntil(() => Shows(ArtifactRow + "/Name") == "artifact_31000001");
            Assert.True(Shown(ArtifactRow + "/Buttons/Equip"));
            Assert.False(Shown(ArtifactRow + "/Equiped"));

            // The reply sets the hero's artifactGid through a changed copy. The row then swaps
            // Equip for Equiped.
            PBBaseMessage worn = Run(PBBaseMessage.Action.EquipHero, () => Tap(ArtifactRow + "/Buttons/Equip"),
                (request, reply) => reply.equipHero.commonResponse.update = Update(u => u.heroes.Add(Changed(hero, h => h.artifactGid = ArtifactGid))));

            Assert.Equal(ArtifactGid, worn.equipHero.request.artGid);
            Assert.Equal(hero.id, worn.equipHero.request.heroId);
            Assert.Equal(ArtifactGid, User.ViewUser.heroes.First(h => h.id == 1).artifactGid);
            Client.RunUntil(() => Shown(ArtifactRow + "/Equiped"));
            Assert.False(Shown(ArtifactRow + "/Buttons/Equip"));

            // The worn artifact's enhance: its cost, one of it and the gold of its quality's tier (10, the second tier's is 15).
            Tap(ArtifactRow + "/Buttons/Upgrade");
            Assert.Equal("artifact_31000001", Label("ArtifactEnhanceNewUI(Clone)/Title"));
            Assert.Equal("1/1", Label("ArtifactEnhanceNewUI(Clone)/Cost/Material"));
            Assert.Equal("10", Label("ArtifactEnhanceNewUI(Clone)/CostGold"));
            PBBaseMessage enhanced = Run(PBBaseMessage.Action.ArtifactEnhance, () => Tap("ArtifactEnhanceNewUI(Clone)/Enhance"));

            Assert.Equal(ArtifactGid, enhanced.artifactEnhance.request.artGid);
            Tap("ArtifactEnhanceNewUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.ArtifactEnhanceFrame));
            Tap("ArtifactSingleList(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.ArtifactSingleList));
            CloseHero();
        }

        const string Combiner = "ArtifactSynthesisUI(Clone)/middle/PanelCombine/ArtifactCombineItem";

        /// <summary>The artifact workshop's synthesis, from its menu, on the first artifact of its list.</summary>
        static void OpenSynthesis()
        {
            // The workshop's third menu button opens the synthesis. The test waits until the list
            // and the combiner's name are filled.
            Menu(GlobalType.ArtFact, "ButtonFeature3");
            Client.RunUntil(() => Shown("ArtifactSynthesisUI(Clone)/List/Grid/item0") && Label(Combiner + "/Name") != "");
        }

        [Fact]
        public void ArtifactSynthesisSendsTheArtifactWhichThePlayerThenHolds()
        {
            // The artifact's scroll held, the artifact not yet.
            User.ViewUser.artifacts.Clear();
            User.ViewUser.scrolls.Add(new PBViewHeroArtifact { id = 601, gid = ScrollGid, count = 1 });
            OpenSynthesis();
            Assert.Equal("artifact_31000001", Label(Combiner + "/Name"));
            Assert.Equal("1/1", Label(Combiner + "/NewguideFragmentPiece0/Num"));

            // The server makes the artifact of the scroll.
            PBBaseMessage sent = Run(PBBaseMessage.Action.SynthesisArtifact, () => Tap("ArtifactSynthesisUI(Clone)/Combine"), (request, reply) =>
            {
                // The reply creates the artifact and deletes the scroll by id alone. The client
                // ends up with just the new artifact and an empty scroll list.
                reply.synthesisArtifact.commonResponse.create = new PBViewCreate { artfacts = { new PBViewHeroArtifact { id = 2, gid = ArtifactGid, count = 1 } } };
                reply.synthesisArtifact.commonResponse.delete = new PBViewDelete { scrolls = { new PBViewHeroArtifact { id = 601 } } };
            });

            Assert.Equal(ArtifactGid, sent.synthesisArtifact.request.gid);
            Assert.Equal(ArtifactGid, Assert.Single(User.ViewUser.artifacts).gid);
            Assert.Empty(User.ViewUser.scrolls);
            // The pieces move to the centre, then the new artifact's scroll shows.
            Client.RunUntil(() => IsOpen(GameFrameID.ScrollShowInfoFrame));
            Assert.Equal("artifact_31000001", Label("ScrollShowInfoUI(Clone)/Name"));
            Assert.False(Shown("ScrollShowInfoUI(Clone)/GoToSyn"));
            Tap("ScrollShowInfoUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.ScrollShowInfoFrame));
            Tap("ArtifactSynthesisUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.ArtifactSynthesisFrame));
            // The bag's artifact materials show it.
            OpenBag(4, "artifact_1");
            CloseBag();
        }

        [Fact]
        public void ScrollSynthesisLeavesTheScrollHeldInItsArtifactsCombiner()
        {
            // Two fragments of the scroll. Tapping the combiner's first piece switches it from the
            // artifact to its scroll.
            User.ViewUser.heroArtFragments.Add(new PBViewArtifactFragment { id = 701, gid = FragmentGid, count = 2 });
            OpenSynthesis();
            Tap(Combiner + "/NewguideFragmentPiece0");
            Client.RunUntil(() => Label(Combiner + "/Name") == "scroll_34000001");

            // The server makes the scroll of its two fragments.
            PBBaseMessage sent = Run(PBBaseMessage.Action.SynthesisArtifact, () => Tap("ArtifactSynthesisUI(Clone)/Combine"), (request, reply) =>
            {
                // The reply creates the scroll and deletes fragment 701 by id, so the player then
                // holds exactly one scroll.
                reply.synthesisArtifact.commonResponse.create = new PBViewCreate { scrolls = { new PBViewHeroArtifact { id = 601, gid = ScrollGid, count = 1 } } };
                reply.synthesisArtifact.commonResponse.delete = new PBViewDelete { fragments = { new PBViewArtifactFragment { id = 701 } } };
            });

            Assert.Equal(ScrollGid, sent.synthesisArtifact.request.gid);
            Assert.Equal(ScrollGid, Assert.Single(User.ViewUser.scrolls).gid);
            // Once the pieces met (a second), the combiner is back on the artifact, the scroll in its place.
            Client.RunUntil(() => IsOpen(GameFrameID.ScrollShowInfoFrame));
            // Two more frames after the scroll's view opens, for the combiner to return to the
            // artifact with the scroll held: 1/1 and no mask.
            Client.RunFrames(2);
            Assert.Equal("artifact_31000001", Label(Combiner + "/Name"));
            Assert.Equal("1/1", Label(Combiner + "/NewguideFragmentPiece0/Num"));
            Assert.False(Shown(Combiner + "/NewguideFragmentPiece0/BlackMask"));
            Tap("ScrollShowInfoUI(Clone)/Close");
            Tap("ArtifactSynthesisUI(Clone)/Close");
        }

        [Fact]
        public void ACombinersFragmentShowsItsInformation()
        {
            // One fragment of the scroll. The first tap on the piece switches the combiner to the
            // scroll, and the second opens the fragment's information.
            User.ViewUser.heroArtFragments.Add(new PBViewArtifactFragment { gid = FragmentGid, count = 1 });
            OpenSynthesis();

            // The artifact's scroll, then the scroll's fragment.
            Tap(Combiner + "/NewguideFragmentPiece0");
            Client.RunUntil(() => Label(Combiner + "/Name") == "scroll_34000001");
            Tap(Combiner + "/NewguideFragmentPiece0");

            Assert.True(IsOpen(GameFrameID.ArtifactFragmentInfoFrame));
            Assert.Equal("fragment_32000001", Label("ArtifactFragmentInfoUI(Clone)/Name"));
            Assert.Equal("1", Label("ArtifactFragmentInfoUI(Clone)/NumDesc/Num"));
            // The fragment information shows its count, 1, and no Confirm button.
            Assert.False(Shown("ArtifactFragmentInfoUI(Clone)/Confirm"));
            Tap("ArtifactFragmentInfoUI(Clone)/Close");
            Assert.False(IsOpen(GameFrameID.ArtifactFragmentInfoFrame));
            Tap("ArtifactSynthesisUI(Clone)/Close");
        }
    }
}
