using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using Chat;
using Entities;
using Entities.RequestResults;
using ExitGames.Client.Photon;
using SharedLib;
using SharedLib.Data;
using TestSupport;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests.Client
{
    /// <summary>
    /// The alliance, chat, guide, tutorial, settings and help jobs as the start program runs them against the game
    /// server stand-in: the player is the client, registered through the Login scene; a second player ("Bob") talks to
    /// the same server over the stand-in's protocol.
    /// </summary>
    [Collection("Client")]
    public class AlliancesJobsTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the run exists before bob opens
        /// his connection to the server port.
        /// </summary>
        readonly GameServerRun run = new GameServerRun();
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens; the first 8 make names like
        /// "Cmdr3f2a9c1b". They differ per test, and Bob and Carol reuse the suffix.
        /// </summary>
        readonly string name = "Cmdr" + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly Player bob;

        /// <summary>
        /// Bob is set up before every test, so his alliance requests pass the module and technology
        /// rules without building or researching anything.
        /// </summary>
        public AlliancesJobsTests()
        {
            bob = new Player("Bob" + name);
            GiveModules(bob.Id, ModuleType.Embassy, ModuleType.Congress, ModuleType.TradeCenter);
            GiveAlliances(bob.Id);
        }

        /// <summary>
        /// Bob's socket is closed before the run is disposed.
        /// </summary>
        public void Dispose()
        {
            bob.Dispose();
            run.Dispose();
        }

        /// <summary>
        /// The server's data, to give a player the modules the alliance rules ask for (building them is the station's job).
        /// </summary>
        RepoContainer Data
        {
            get { return run.Data; }
        }

        /// <summary>
        /// Writes modules straight into the server's repo. Nothing reaches the client until Start
        /// asks for the modules again.
        /// </summary>
        void GiveModules(int userId, params ModuleType[] types)
        {
            foreach (var type in types)
            {
                // The Id is the repo's largest plus one, read again on each pass, so modules added
                // in one call get rising Ids. Max throws on an empty repo. CoordY is the enum
                // value, so two different types never get the same coordinate.
                Data.ModuleRepo.AddOrUpdate(new Module { Id = Data.ModuleRepo.GetAll().Max(x => x.Id) + 1, UserId = userId, Type = type, Level = 1, CoordY = (int)type });
            }
        }

        /// <summary>The Alliances technology researched to the level founding asks for (researching is the technologies' job).</summary>
        void GiveAlliances(int userId)
        {
            // Only the level SharedConstants.TechLevelForAllianceCreation is stored; the research
            // itself is skipped.
            Data.UserResearchedTechnologyRepo.AddOrUpdate(new UserResearchedTechnology { UserId = userId,
                TechnologyId = Data.TechnologyRepo.GetAlliancesTechnology().Id, Level = SharedConstants.TechLevelForAllianceCreation });
        }

        /// <summary>Registers the client's player and lands in "Main" with the given modules and the Alliances technology.</summary>
        MainCanvas Start(params ModuleType[] modules)
        {
            // The client's user exists only after Register, which is why the seeding below comes
            // after it.
            run.LoadLogin(string.Empty);
            run.Register(name);
            GiveModules(IUMobileApp.User.Id, modules);
            GiveAlliances(IUMobileApp.User.Id);
            // The 2000 Imperials are the base every cost assertion subtracts from; they reach the
            // client through the GetUser request below.
            Data.UserRepo.GetById(IUMobileApp.User.Id).Imperials = 2000;
            // The client reads the modules and technologies as they come at a start.
            PhotonClient.Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(Module).Name);
            // Technologies are asked for after modules, the same order the client uses at a start.
            PhotonClient.Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(UserResearchedTechnology).Name);
            PhotonClient.Instance.SendRequest<User>(RequestCode.GetUser, null);
            // Settling here lets the replies to the three requests be handled before the
            // introduction is dismissed.
            run.Settle();
            // Dismissing the introduction shows the main screen the tests start from.
            GameServerRun.Do("click MainCanvas/introduction/startPlayBtn");
            return UnityEngine.Object.FindObjectOfType<MainCanvas>();
        }

        /// <summary>
        /// GameObject.Find returns null for a wrong path, so a mistyped path fails here with a
        /// NullReferenceException rather than a clear assertion.
        /// </summary>
        static string Text(string path)
        {
            return GameObject.Find(path).GetComponent<Text>().text;
        }

        [Fact]
        public void FoundingAnAlliance_ATakenNameShowsTheError_AnotherFoundsItWithTheFounderAsMember()
        {
            // Bob takes the name "Nova" first, so the client's first try with it must fail.
            bob.Request(RequestCode.CreateAlliance, "English", "Nova", (int)AllianceType.Anarchy);
            Start(ModuleType.Congress);
            GameServerRun.Do("click MainCanvas/menu/AlliancesBtn");
            run.Settle();
            GameServerRun.Do("click MainCanvas/Alliances/createAllianceBtn");
            GameServerRun.Do("type MainCanvas/createAlliance/allianceNameInp Nova");
            // Option 1 is the one the later assertions read as "Democracy" and pay for with
            // DemocraticAllianceCostImp.
            GameServerRun.Do("set MainCanvas/createAlliance/typeDropdown 1");
            GameServerRun.Do("click MainCanvas/createAlliance/createAllianceBtn");
            GameServerRun.Do("click MainCanvas/okNotificationDialog/bnOK");
            run.Settle();
            // The error stays on the creation form, which is still open for a second try.
            Assert.Equal("This name is taken", Text("MainCanvas/createAlliance/allianceCreationErrorTxt"));

            GameServerRun.Do("type MainCanvas/createAlliance/allianceNameInp Vega");
            GameServerRun.Do("click MainCanvas/createAlliance/createAllianceBtn");
            GameServerRun.Do("click MainCanvas/okNotificationDialog/bnOK");
            run.Settle();
            // Exactly one NameIsTaken answer was logged, so the second try with "Vega" succeeded.
            Assert.Equal(1, run.Logged("-> CreateAlliance False \"CreateAlliance.NameIsTaken\""));
            // Only the successful founding is charged; the refused one costs nothing.
            Assert.Equal(2000 - SharedConstants.DemocraticAllianceCostImp, IUMobileApp.User.Imperials);
            Assert.True(IUMobileApp.User.IsAllianceFounder);
            Assert.Equal("Vega", Text("MainCanvas/Alliances/allianceMembers/membersTitleTxt"));
            Assert.Equal("Democracy", Text("MainCanvas/Alliances/allianceTypeTxt"));
            // Shown right after founding, when the founder is the alliance's only member.
            Assert.Equal("1 (5)", Text("MainCanvas/Alliances/membersNumValTxt"));
        }

        [Fact]
        public void ApplyingToADemocracy_MakesAPoll_TheFoundersYesTakesThePlayerIn_AndThePlayerLeaves()
        {
            // The payload of Bob's CreateAlliance reply is the new alliance's Id.
            var allianceId = (int)bob.Request(RequestCode.CreateAlliance, "German", "Nova", (int)AllianceType.Democratic);
            Start(ModuleType.Embassy);
            GameServerRun.Do("click MainCanvas/menu/AlliancesBtn");
            run.Settle();
            Assert.Equal("Nova", Text("MainCanvas/Alliances/alliancesTable/alliancesContent/allianceItemPrefab(Clone)/allianceNameTxt"));
            Assert.Equal("Apply", Text("MainCanvas/Alliances/joinAllianceBtn/Text"));
            GameServerRun.Do("click MainCanvas/Alliances/joinAllianceBtn");
            run.Settle();
            // Applying to a democracy creates a poll with the client as candidate instead of
            // joining at once.
            var poll = Assert.Single(Data.PollRepo.GetAll());
            Assert.Equal(IUMobileApp.User.Id, poll.CandidateUserId);
            Assert.Null(IUMobileApp.User.AllianceId);

            // Bob is the founder, and his yes alone takes the client in and removes the poll.
            bob.Request(RequestCode.Vote, poll.Id, true);
            run.Settle();
            Assert.Equal(allianceId, IUMobileApp.User.AllianceId);
            Assert.Empty(Data.PollRepo.GetAll());
            // Two member rows: Bob and the client.
            Assert.Equal(2, GameObject.Find("MainCanvas/Alliances/allianceMembers/membersContent").GetComponentsInChildren<AllianceMemberItem>().Length);

            // The button shows the price of leaving, which is what leaving takes.
            Assert.Equal(UnityUtils.NumToShortStr(SharedConstants.LeaveAllianceCostImp), GameObject.Find("MainCanvas/Alliances/leaveAllianceBtn").GetComponentsInChildren<Text>()[1].text);
            GameServerRun.Do("click MainCanvas/Alliances/leaveAllianceBtn");
            GameServerRun.Do("click MainCanvas/okNotificationDialog/bnOK");
            run.Settle();
            Assert.Null(IUMobileApp.User.AllianceId);
            // Both the join price and the leave price were taken from the 2000.
            Assert.Equal(2000 - SharedConstants.JoinAllianceCostImp - SharedConstants.LeaveAllianceCostImp, IUMobileApp.User.Imperials);
            Assert.Equal("Apply", Text("MainCanvas/Alliances/joinAllianceBtn/Text"));
        }

        [Fact]
        public void TheFounderVotesNo_SendsAMemberResources_AndRemovesHim()
        {
            // The alliance with Id 7 is written straight into the server's data after Start, as if
            // the client had founded it earlier.
            Start(ModuleType.Congress, ModuleType.TradeCenter);
            // The player founded a democracy before this start.
            var allianceId = 7;
            Data.AllianceRepo.AddOrUpdate(new Alliance { Id = allianceId, Name = "Vega", Type = AllianceType.Democratic, Language = "English" });
            Data.UserRepo.GetById(IUMobileApp.User.Id).AllianceId = allianceId;
            Data.UserRepo.GetById(IUMobileApp.User.Id).IsAllianceFounder = true;
            // Without these two requests the client would not see its own alliance or its founder
            // flag.
            PhotonClient.Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(Alliance).Name);
            PhotonClient.Instance.SendRequest<User>(RequestCode.GetUser, null);
            run.Settle();
            // Because the alliance is a democracy, Bob's JoinAlliance opens a poll, which shows on
            // the founder's window.
            bob.Request(RequestCode.JoinAlliance, allianceId);
            run.Settle();
            GameServerRun.Do("click MainCanvas/menu/AlliancesBtn");
            run.Settle();
            Assert.Equal(bob.Name, Text("MainCanvas/Alliances/poll/applicantCommanderNameBtn/Text"));
            GameServerRun.Do("click MainCanvas/Alliances/noBtn");
            run.Settle();
            // The Vote request carries the client's session as parameter 0 and False as its
            // answer.
            Assert.Equal(1, run.Logged("<- Vote {0: \"" + PhotonClient.Instance.SessionGuid + "\", 1: 1, 2: False}"));
            Assert.Null(Data.UserRepo.GetById(bob.Id).AllianceId);

            // An Anarchy member joins at once; the founder sends him silver.
            Data.UserRepo.GetById(bob.Id).AllianceId = allianceId;
            GameServerRun.Do("click MainCanvas/menu/AlliancesBtn");
            GameServerRun.Do("click MainCanvas/menu/AlliancesBtn");
            run.Settle();
            // Bob's row index becomes the "#n" suffix of the path, so the path counts rows in the
            // same order GetComponentsInChildren lists them.
            var rows = GameObject.Find("MainCanvas/Alliances/allianceMembers/membersContent").GetComponentsInChildren<AllianceMemberItem>();
            GameServerRun.Do("click MainCanvas/Alliances/allianceMembers/membersContent/allianceMemberItemPrefab(Clone)#" + Array.FindIndex(rows, x => x.id == bob.Id) + "/helpBtn");
            // Silver is chosen as the resource, and the slider sets the amount to 500.
            GameServerRun.Do("click MainCanvas/allianceHelpWindow/Silver");
            GameServerRun.Do("set MainCanvas/allianceHelpWindow/slider 500");
            GameServerRun.Do("click MainCanvas/allianceHelpWindow/bnDo");
            run.Settle();
            // The help is read from the client's own repo, not the server's.
            var help = Assert.Single(IUMobileApp.Repo.UserHelpRepo.GetCurrentHelpsSendedFromUser(IUMobileApp.User.Id));
            Assert.Equal(500, help.Silver);
            // The client starts with 10000 silver; the guide test's 9000 after a 1000-silver
            // research shows the same starting amount.
            Assert.Equal(10000 - 500, IUMobileApp.User.Silver);

            // rows from before is reused, so Bob's index must still match his row.
            GameServerRun.Do("click MainCanvas/Alliances/allianceMembers/membersContent/allianceMemberItemPrefab(Clone)#" + Array.FindIndex(rows, x => x.id == bob.Id) + "/kickBtn");
            GameServerRun.Do("click MainCanvas/okNotificationDialog/bnOK");
            run.Settle();
            Assert.Null(Data.UserRepo.GetById(bob.Id).AllianceId);
            Assert.Single(GameObject.Find("MainCanvas/Alliances/allianceMembers/membersContent").GetComponentsInChildren<AllianceMemberItem>());
        }

        [Fact]
        public void ACommanderWhoRegistersAndBuildsAnEmbassyMeanwhile_IsInvitedFromHisProfile()
        {
            // No extra modules for this test; alliance 7 is injected and made known to the client
            // just like in the founder test.
            Start();
            Data.AllianceRepo.AddOrUpdate(new Alliance { Id = 7, Name = "Vega", Type = AllianceType.Anarchy, Language = "English" });
            Data.UserRepo.GetById(IUMobileApp.User.Id).AllianceId = 7;
            Data.UserRepo.GetById(IUMobileApp.User.Id).IsAllianceFounder = true;
            PhotonClient.Instance.SendRequest<object>(RequestCode.GetUserRelatedEntityData, null, typeof(Alliance).Name);
            PhotonClient.Instance.SendRequest<User>(RequestCode.GetUser, null);
            run.Settle();
            // Carol's row, her station, her research and her embassy reach the player only as they are pushed.
            using (var carol = new Player("Carol" + name))
            {
                // Carol builds, by requests, the Embassy, Diplomacy and Alliances research an
                // invitation needs. The client gets none of it except through pushes.
                carol.Request(RequestCode.ResearchTechnology, (int)TechnologyType.Modules, true);
                carol.Request(RequestCode.ConstructModule, (int)ModuleType.Embassy, true, 0, 1, (int)ModuleRotation.Deg0);
                carol.Request(RequestCode.ResearchTechnology, (int)TechnologyType.Diplomacy, true);
                carol.Request(RequestCode.ResearchTechnology, Data.TechnologyRepo.GetAlliancesTechnology().Id, true);
                run.Settle();
                GameServerRun.Do("click MainCanvas/menu/HonoursBtn");
                run.Settle();
                var rows = GameObject.Find("MainCanvas/Honours/commandersTableContent").GetComponentsInChildren<HonoursItem>();
                // The position button on Carol's row of the honours table opens her profile.
                GameServerRun.Do("click MainCanvas/Honours/commandersTableContent/honoursItemPrefab(Clone)#" + Array.FindIndex(rows, x => x.id == carol.Id) + "/posBtn");
                var info = UnityEngine.Object.FindObjectOfType<MainCanvas>().userInfo;
                // The profile fills in after the server answers, so the test waits until it shows
                // Carol's name.
                GameServerRun.RunUntil(() => info.commanderNameTxt.text == carol.Name);
                var invite = info.inviteToAllianceBtn.GetComponentInChildren<Text>();
                Assert.Equal("Invite to alliance", invite.text);
                GameServerRun.Do("click MainCanvas/UserInfo/inviteToAllianceBtn");
                run.Settle();
                // The SendMail line holds Carol's Id, two empty strings, the AllianceJoinOffer
                // mail type and alliance 7.
                Assert.Contains("1: " + carol.Id + ", 2: \"\", 3: \"\", 4: " + (int)MailType.AllianceJoinOffer + ", 5: 7}", run.LastLine("<- SendMail"));
                Assert.Equal("Already invited", invite.text);
            }
        }

        [Fact]
        public void AChatMessageFromOnePlayerReachesTheOther_IsCopied_AndABanBlocksTheInput()
        {
            // Sent before the client starts, so the message can reach it only through the room's
            // history.
            bob.Request(RequestCode.ChatOperation, (int)ChatOperations.PublicSendMessageRequest, new object[] { SharedConstants.MainChatRoomName, "Earlier" });
            Start();
            GameServerRun.Do("click MainCanvas/menu/ChatBtn");
            run.Settle();
            bob.Request(RequestCode.ChatOperation, (int)ChatOperations.PublicSendMessageRequest, new object[] { SharedConstants.MainChatRoomName, "Hello from Bob" });
            run.Settle();
            // The room's history comes when the window joins it, then the new message.
            var window = GameObject.Find("ChatClient1/m_ChatPanel/ChatWindow(Clone)");
            // The history comes first and the live message second, and they are shown in that
            // order.
            Assert.Equal(new[] { "Earlier", "Hello from Bob" }, window.GetComponentsInChildren<UIMessage1>().Select(x => x.messageTxt.text));
            // A click on a message and the copy tool's button put its text on the clipboard.
            GameServerRun.Do("tap ChatClient1/m_ChatPanel/ChatWindow(Clone)/contentRect/ChatMessage(Clone)#1");
            // The tap on the second message (#1) opened the copy tool this button belongs to.
            GameServerRun.Do("click ChatClient1/m_ChatPanel/ChatWindow(Clone)/copyTool/content/copyBtn");
            Assert.Equal("Hello from Bob", GUIUtility.systemCopyBuffer);
            // The window asks for the room's users a second after it joins.
            GameServerRun.RunUntil(() => Text("ChatClient1/m_ChatPanel/ChatWindow(Clone)/m_PlayersList/usersCountTxt") == "2");

            GameServerRun.Do("type ChatClient1/m_ChatPanel/ChatWindow(Clone)/m_InputField Hello, Bob");
            GameServerRun.Do("click ChatClient1/m_ChatPanel/ChatWindow(Clone)/bnSend");
            run.Settle();
            // Bob.Chat reads the pushed AddMessage events; item 1 is the sender's name and item 2
            // the text.
            Assert.Contains(bob.Chat(ChatEvents.AddMessage), x => (string)x[1] == name && (string)x[2] == "Hello, Bob");

            // The ban is set only on the client's copy of the user, one hour after SharedTime.Now.
            IUMobileApp.User.BanType = BanType.Chat;
            IUMobileApp.User.BanTime = SharedTime.Now.AddHours(1);
            GameServerRun.Do("click MainCanvas/menu/ChatBtn");
            GameServerRun.Do("click MainCanvas/menu/ChatBtn");
            // After reopening the chat, the send button is off for the banned player.
            Assert.False(window.GetComponent<UIChatWindow1>().bnSend.interactable);
            // EngineLoop.Execute returns the command's outcome as text; typing into the blocked
            // input answers with an error.
            Assert.StartsWith("error: ", EngineLoop.Execute("type ChatClient1/m_ChatPanel/ChatWindow(Clone)/m_InputField Hi"));
        }

        [Fact]
        public void AnInvitationToAPrivateRoomIsAccepted_ItsListShowsBothPlayers_AndItsMessagesReachTheInvited()
        {
            Start();
            GameServerRun.Do("click MainCanvas/menu/ChatBtn");
            // Bob invites the client by its name while the chat window is open.
            bob.Request(RequestCode.ChatOperation, (int)ChatOperations.InvitePlayerToPrivateChannelRequest, new object[] { name });
            run.Settle();
            Assert.Equal(bob.Name + " invites you to Private", Text("ChatClient1/m_InviteManager/invitePanel/inviteTxt"));
            GameServerRun.Do("click ChatClient1/m_InviteManager/invitePanel/bnAccept");
            // The private room's window waits behind its tab while the room's users come, a second after joining.
            GameServerRun.RunUntil(() => GameObject.Find("ChatClient1/ChatTabs").GetComponentsInChildren<Button>().Length == 2);
            // Inactive windows are included (true), because the private room's window waits hidden
            // behind its tab.
            var room = GameObject.Find("ChatClient1/m_ChatPanel").GetComponentsInChildren<UIChatWindow1>(true).Single(x => x.GetRoomType() == RoomType.Private);
            GameServerRun.RunUntil(() => room.GetComponentsInChildren<UIPlayer1>(true).Length == 2);
            // The second tab brings the private room to the front.
            GameServerRun.Do("click ChatClient1/ChatTabs/ChatTab(Clone)#1");
            Assert.Equal("2", room.m_PlayersList.usersCountTxt.text);
            // Bob was told that the client entered private room 1.
            Assert.Contains(bob.Chat(ChatEvents.UserEnterRoomP), x => (int)x[0] == 1 && (string)x[1] == name);

            // Bob writes to room 1, the private room the client has just joined.
            bob.Request(RequestCode.ChatOperation, (int)ChatOperations.PrivateSendMessageRequest, new object[] { 1, "Just us" });
            run.Settle();
            Assert.Equal("Just us", room.GetComponentsInChildren<UIMessage1>(true).Single().messageTxt.text);
            // The private message shows in no public window.
            Assert.Empty(GameObject.Find("ChatClient1/m_ChatPanel").GetComponentsInChildren<UIChatWindow1>(true)
                .Single(x => x.GetRoomType() == RoomType.Public).GetComponentsInChildren<UIMessage1>(true));
        }

        [Fact]
        public void AGuidesRewardIsTaken_AndTheLastHintShownTellsTheServerTheTutorialIsDone()
        {
            // All nine hints are marked as already shown, so the first hint check at Start finds
            // the tutorial done.
            foreach (var hint in new[] { "Resources", "Modules", "Techs", "Ships", "Chat", "Settings", "You", "Enemy", "MapLegend" })
            {
                PlayerPrefs.SetInt("Tutorial" + hint, 1);
            }
            // With the tutorial switched off the hints would not run, and SetTutorialIsDone would
            // not be sent.
            IUMobileSettings.Tutorial = true;
            Start();
            // Sent once during Start, with no click needed.
            Assert.Equal(1, run.Logged("<- SetTutorialIsDone"));
            Assert.True(Data.UserRepo.GetById(IUMobileApp.User.Id).IsTutorialDone);

            // A research bought at once completes its guide task: a tenth of its 1000 silver is the reward.
            GameServerRun.Do("click MainCanvas/menu/TechBtn");
            GameServerRun.Do("click MainCanvas/Tech/techTypes/Modules");
            GameServerRun.Do("click MainCanvas/Tech/techTreeScrollView/techTree/Depth0/Technology.Modules/btn");
            GameServerRun.Do("wait 1");
            GameServerRun.Do("click MainCanvas/objectInfo/bnBuyCompleted");
            GameServerRun.Do("click MainCanvas/okNotificationDialog/bnOK");
            run.Settle();
            // The research bought at once cost 1000 of the 10000 silver.
            Assert.Equal(9000, IUMobileApp.User.Silver);
            GameServerRun.Do("click MainCanvas/objectInfo/bnBack");
            GameServerRun.Do("click MainCanvas/GuideOnMainScreen/lbCaption");
            var container = GameObject.Find("MainCanvas/Guides/container").transform;
            Assert.Equal("Take the reward", container.GetChild(0).GetComponentsInChildren<Text>()[2].text);
            GameServerRun.Do("click MainCanvas/Guides/container/guidePrefab(Clone)#0/bn");
            run.Settle();
            Assert.Equal(1, run.Logged("<- TakeGuideReward"));
            // The reward adds 100 silver, a tenth of the 1000.
            Assert.Equal(9000 + 100, IUMobileApp.User.Silver);
            Assert.True(IUMobileApp.Repo.UserGuideProgressRepo.GetById(1).IsRewardTaked);
            // Once taken, the guide's last text no longer offers the reward.
            Assert.NotEqual("Take the reward", container.GetChild(0).GetComponentsInChildren<Text>().Last().text);
        }

        [Fact]
        public void SettingsAreKeptInPlayerPrefs_AndHelpOpensByItselfOnceForItsCategory()
        {
            // 0 marks the settings help as not yet opened, so the first visit opens it by itself.
            PlayerPrefs.SetInt("HelpToggle20161026HelpOpened", 0);
            var canvas = Start();
            GameServerRun.Do("click MainCanvas/menu/SettingsBtn");
            // The help opens a frame after the settings window does.
            EngineLoop.RunFrame();
            Assert.Same(canvas.help.gameObject, canvas.currentWindow);
            GameServerRun.Do("click MainCanvas/help/backBtn");
            // Closing the help goes back to the settings window.
            Assert.Same(canvas.settings, canvas.currentWindow);

            GameServerRun.Do("toggle MainCanvas/Settings/pagesContainer/GeneralPage/isTutorial");
            Assert.False(IUMobileSettings.Tutorial);
            GameServerRun.Do("click MainCanvas/Settings/buttonsContainer/SoundBtn");
            // The value is only asserted after the tap that follows setting the slider.
            GameServerRun.Do("set MainCanvas/Settings/pagesContainer/SoundPage/slMusicVolRow/slMusicVol 0.25");
            GameServerRun.Do("tap MainCanvas/Settings/pagesContainer/SoundPage/slMusicVolRow/slMusicVol");
            Assert.Equal(0.25f, IUMobileSettings.MusicVolume);
            // The audio source volume is compared to 2 decimal places.
            Assert.Equal(0.25f, UnityEngine.Object.FindObjectOfType<MusicManager>().audioSource.volume, 2);

            GameServerRun.Do("click MainCanvas/menu/SettingsBtn");
            GameServerRun.Do("click MainCanvas/menu/SettingsBtn");
            EngineLoop.RunFrame();
            // On the second visit the help does not open again; the settings window stays current.
            Assert.Same(canvas.settings, canvas.currentWindow);
            GameServerRun.Do("click MainCanvas/header/muteBtn");
            // The header's mute button sets CommonVolume to 0.
            Assert.Equal(0f, IUMobileSettings.CommonVolume);
        }

        /// <summary>
        /// A second player over the stand-in's protocol, registered and logged in on creation; the events the
        /// server pushes to it are kept.
        /// </summary>
        sealed class Player : IDisposable
        {
            /// <summary>
            /// Connects to the local server port when the field is initialized, before the
            /// constructor body sends anything.
            /// </summary>
            readonly TcpClient client = new TcpClient("127.0.0.1", SharedSettings.PhotonServerPort);
            /// <summary>
            /// Events pushed to this player are kept only while Send is waiting for a response.
            /// </summary>
            readonly List<EventData> events = new List<EventData>();
            public readonly string Name;
            public int Id;
            public string Session;

            public Player(string name)
            {
                Name = name;
                // Sent before there is a session, so it goes through Send, and its reply is not
                // checked.
                Send(RequestCode.RegisterUser, name, name + "@example.com", 0, "device", "English");
                // Parameter 2 of the Login reply is serialized bytes that deserialize into a
                // ConnectAndGetSessionResult with the Id and session.
                var result = (ConnectAndGetSessionResult)Utils.Deserialize(typeof(ConnectAndGetSessionResult), (byte[])Send(RequestCode.Login, Name)[2]);
                Id = result.UserId;
                Session = result.SessionGuid;
            }

            /// <summary>Sends a request with the session and answers its payload (asserting success).</summary>
            public object Request(RequestCode code, params object[] args)
            {
                // The session is put before the arguments: Request(Vote, 3, true) sends {0:
                // session, 1: 3, 2: true}.
                var reply = Send(code, new object[] { Session }.Concat(args).ToArray());
                // Parameter 0 of the reply is success; on failure parameter 1 becomes the
                // assertion message.
                Assert.True((bool)reply[0], (string)reply[1]);
                return reply[2];
            }

            Dictionary<byte, object> Send(RequestCode code, params object[] args)
            {
                var stream = client.GetStream();
                // Each argument is keyed by its position.
                StandInProtocol.WriteOperationRequest(stream, (byte)code, args.Select((x, i) => new { x, i }).ToDictionary(a => (byte)a.i, a => a.x));
                object message;
                // Blocks on the socket and reads messages until the first OperationResponse, taken
                // as this request's answer. Anything read before it is cast to EventData and kept.
                while (!((message = StandInProtocol.ReadMessage(stream)) is OperationResponse))
                {
                    events.Add((EventData)message);
                }
                return ((OperationResponse)message).Parameters;
            }

            /// <summary>The arguments of the chat events of this kind that have come.</summary>
            public List<object[]> Chat(ChatEvents kind)
            {
                // The Ping forces events pushed since the last request to be read off the socket
                // into events.
                Send(RequestCode.Ping);
                // Parameter 0 holds the chat event kind; the rest come in pairs of a type name and
                // bytes. For example, 5 parameters give 2 values, from keys 1 and 2 and from keys
                // 3 and 4.
                return events.Where(x => x.Code == (byte)EventCode.ChatEvent && (int)x.Parameters[0] == (int)kind)
                    .Select(x => Enumerable.Range(0, (x.Parameters.Count - 1) / 2)
                        .Select(i => Utils.Deserialize(Type.GetType((string)x.Parameters[(byte)(1 + 2 * i)]), (byte[])x.Parameters[(byte)(2 + 2 * i)])).ToArray())
                    .ToList();
            }

            public void Dispose()
            {
                // Closing the client ends this player's connection.
                client.Dispose();
            }
        }
    }
}
