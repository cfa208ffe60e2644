/*
 * Drives one chat room panel. One of two Setup overloads configures it for a named public room or
 * a numbered private channel, and the room type set there decides every later branch. Messages are
 * built from a prefab into the content area, and old history is inserted at the top once. The
 * player list shows a head count for public rooms and named entries for private ones. Sending,
 * leaving, inviting and history paging are forwarded to the chat panel reached through
 * chatPrefabs.ChatClient, keyed by channel name or private channel ID.
 */
using UnityEngine;
using UnityEngine.UI;

//Ui окна чата
public class UIChatWindow1 : MonoBehaviour {
    /// <summary>
    /// Hidden in the Inspector, so it is not wired there; it must be assigned before AddMessage or
    /// any request method, all of which dereference it.
    /// </summary>
    [HideInInspector]
    public ChatPrefabs1 chatPrefabs; //Префабы чата

    public GameObject contentRect; //Область сообщений

    public Button bnSend; //Кнопка отправки сообщения

    /// <summary>
    /// Written only by the Setup overloads; every private-versus-public branch reads it.
    /// </summary>
    private Chat.RoomType roomType; //Тип комнаты

    public UIPlayersList1 m_PlayersList; //Область списка игроков
    public ScrollRect m_ScrollRect; //Область скролла
    public InputField m_InputField; //Поле ввода

    /// <summary>
    /// Reset to false only by the named-room Setup; while true, LoadHistory drops further pages.
    /// </summary>
    public bool isHistoryLoaded; //true если история загружена
    private string channelName; //Имя публичного канала
    /// <summary>
    /// Read only when roomType is Private; the named-room Setup leaves it unchanged.
    /// </summary>
    private int privateChannelID; //ID приватного канала

    // Use this for initialization
    private void Awake() {
        //Слушаем события
        bnSend.onClick.SetListener(OnSendButton);
    }

    private void OnEnable() {
        //Устанавливаем перевод для кнопки
        bnSend.GetComponentInChildren<Text>().text = UnityUtils.Localize("Chat.Send");

        //Проверяем наличие бана
        bool haveBan = IUMobileApp.User.BanTime > SharedLib.SharedTime.Now
            && SharedLib.Calculator.IsChatBan(IUMobileApp.User.BanType);

        // Checked only on enable, so a ban that expires while the window is open keeps input
        // locked until the next enable.
        bnSend.interactable = !haveBan;
        m_InputField.interactable = !haveBan;

        //Если бан - устанавливаем сообщение
        if (haveBan) {
            // Both sides are converted to UTC first; the cast below truncates, so 90.7 minutes
            // left shows as 90.
            System.TimeSpan timeLeft = IUMobileApp.User.BanTime.ToUniversalTime() - SharedLib.SharedTime.Now.ToUniversalTime();
            ((Text)m_InputField.placeholder).text = UnityUtils.Localize("Chat.Banned") + ". ";
            ((Text)m_InputField.placeholder).text += UnityUtils.Localize("Ban.TimeLeft") + " " + UnityUtils.GetUnitsPrefix(UnitsType.sMinutes, (long)timeLeft.TotalMinutes);
            ((Text)m_InputField.placeholder).text += " (" + IUMobileApp.User.BanType.ToString() + ")";
            ((Text)m_InputField.placeholder).text = UnityUtils.AddColorToText(((Text)m_InputField.placeholder).text, UnityConstants.RedIconColor);
        } else {
            ((Text)m_InputField.placeholder).text = UnityUtils.Localize("Chat.EnterText");
        }

        ScrollDown();
    }

    private void Start() {
        ScrollDown();
    }

    private void Update() {
        // Fires on Return whenever this component is active, whether or not the input field has
        // focus.
        if (Input.GetKeyDown(KeyCode.Return)) {
            OnSendButton();
        }
    }

    //Добавляем сообщение в историю чата
    public void AddMessage(string playerName, string message, string time, bool ToBegin = false) {
        var chatMessage = contentRect.AddChild(chatPrefabs.ChatMessage);
        chatMessage.gameObject.SetActive(true);
        chatMessage.Setup(time, playerName, message, this);
        // History calls pass true so older messages land above the ones already shown.
        if (ToBegin) {
            chatMessage.transform.SetAsFirstSibling();
        }
        ScrollDown();
        //Если это не private и сообщение новое - выделяем игрока в списке
        if (ToBegin == false && roomType != Chat.RoomType.Private) {
            SetActivePlayer(playerName);
        }
    }

    //Добавляем старую историю чата
    public void LoadHistoryToRoom(Chat.ChatMessage[] messagesArray) {
        // Each message is moved to the top, so the array order ends up reversed: [A, B, C]
        // displays as C, B, A above earlier content.
        for (int i = 0; i < messagesArray.Length; i++) {
            AddMessage(messagesArray[i].PlayerName, messagesArray[i].Message, messagesArray[i].Time, true);
        }
        // Set even for an empty array, which still blocks later pages.
        isHistoryLoaded = true;
    }

    //Метод выделяем игрока
    public void SetActivePlayer(string playerName) {
        m_PlayersList.SetActivePlayer(playerName);
    }

    //Загружаем постраничную историю чата
    public void LoadHistory(int page, int maxPagesCount, Chat.ChatMessage[] messagesArray) {
        // Private rooms ignore history; for others only the first call after Setup inserts
        // messages.
        if (roomType == Chat.RoomType.Private) {
            return;
        }
        if (!isHistoryLoaded) {
            LoadHistoryToRoom(messagesArray);
        }
    }

    public void ChannelHistoryRequest(int page) {
        if (roomType == Chat.RoomType.Private) {
            return;
        }
        chatPrefabs.ChatClient.m_ChatPanel.ChannelHistoryRequest(channelName, page);
    }

    public void ActivateChatHistory() {
    }

    #region Player list
    //Добавляем игрока в список
    public void AddPlayer(string playerName) {
        // Public rooms track only a count, while private rooms keep named entries.
        if (roomType != Chat.RoomType.Private) {
            m_PlayersList.AddUsersCount();
        } else {
            m_PlayersList.AddStaticPlayerInList(playerName);
        }
    }

    public void RemovePlayer(string playerName) {
        if (roomType != Chat.RoomType.Private) {
            m_PlayersList.RemoveUsersCount();
        } else {
            m_PlayersList.RemovePlayerFromList(playerName);
        }
    }

    //Метод для загрузки списка игроков
    public void LoadPlayers(Chat.ChatUser[] playersList) {
        // Complements LoadPlayersCount: named lists are only for private rooms, and counts are
        // only for the others.
        if (roomType != Chat.RoomType.Private) {
            return;
        }
        m_PlayersList.LoadPlayersList(playersList);
    }

    public void LoadPlayersCount(int count) {
        if (roomType == Chat.RoomType.Private) {
            return;
        }
        m_PlayersList.LoadPlayersCount(count);
    }
    #endregion

    public void ActivateCopyToolBox(UIMessage1 message) {
        // Passing true finds the copy tool even while it is inactive, which it is after
        // DeactivateToolBox.
        GetComponentInChildren<UICopyTool1>(true).ActivateToolbox(message);
    }

    public void ActivateSettingsToolBox() {
    }

    public void DeActivateSettingsToolBox() {
    }

    public void ActivatePlayersListToolBox(string playerName) {
    }

    //Отправляем запрос на покидания комнаты
    public void LeaveChannelRequest() {
        // Private channels are left by ID, and every other room type is left by name.
        switch (roomType) {
            case Chat.RoomType.Private:
                chatPrefabs.ChatClient.m_ChatPanel.LeaveChannelRequest(privateChannelID);
                break;
            default:
                chatPrefabs.ChatClient.m_ChatPanel.LeaveChannelRequest(channelName);
                break;
        }
    }

    //Отправляем приглашение в приватный чат
    public void InvitePlayerToPrivateRequest(string playerName) {
        chatPrefabs.ChatClient.m_ChatPanel.InvitePlayerToPrivateChannel(playerName);
    }

    //Отправляем приглашение в публичный чат
    public void InvitePlayerToPublicRequest(string playerName) {
        // Public invites are sent only from alliance rooms; other rooms return without a request.
        if (roomType != Chat.RoomType.Alliance) {
            return;
        }
        chatPrefabs.ChatClient.m_ChatPanel.InvitePlayerToPublicChannel(playerName, channelName);
    }

    public void InvitePlayer(string playerName) {
        // Alliance rooms invite to the public channel, private rooms to the private one, and other
        // types send nothing.
        switch (roomType) {
            case Chat.RoomType.Alliance:
                InvitePlayerToPublicRequest(playerName);
                break;
            case Chat.RoomType.Private:
                InvitePlayerToPrivateRequest(playerName);
                break;
            default:
                break;
        }
    }

    //Устанавливаем имя комнаты и её тип
    public void Setup(string name, Chat.RoomType type) {
        channelName = name;
        roomType = type;
        // Clears old messages and resets the flag, so the next LoadHistory fills the room.
        contentRect.DeleteChildrenOnly();
        isHistoryLoaded = false;
        m_PlayersList.Setup();
    }

    /// <summary>
    /// Does not reset isHistoryLoaded, but LoadHistory returns early for private rooms anyway.
    /// </summary>
    public void Setup(int channelID) {
        privateChannelID = channelID;
        roomType = Chat.RoomType.Private;
        contentRect.DeleteChildrenOnly();
        m_PlayersList.Setup();
    }

    //Меняем состояние окна чата
    public void ToggleChatWindow() {
        EnableWindow();
    }

    //Меняем состояние листа игроков
    private void TogglePlayerList() {
        m_PlayersList.gameObject.SetActive(!m_PlayersList.gameObject.activeSelf);
    }

    private void EnableWindow() {
        gameObject.SetActive(true);
    }

    //Текущие часы:минуты
    public static string CurrentTime() {
        // 24-hour format, e.g. 09:05.
        return SharedLib.SharedTime.Now.ToString("HH:mm");
    }

    //Спускаемся в конец чата
    void ScrollDown() {
        // The first update makes the content size include a message just added; without it the
        // scroll would stop above that message. A value of 0 means the bottom.
        Canvas.ForceUpdateCanvases();
        m_ScrollRect.verticalNormalizedPosition = 0f;
        Canvas.ForceUpdateCanvases();
    }

    #region Button
    //Открываем лист игроков
    public void OnPlayersButton() {
        TogglePlayerList();
    }

    //Панель настроек
    public void OnSettingsButton() {
        ActivateSettingsToolBox();
    }

    //Отправляем сообщение
    public void OnSendButton() {
        string text = m_InputField.text;
        // Cleared before the check, so an empty field sends nothing, while text made only of
        // spaces is still sent.
        m_InputField.text = string.Empty;
        if (text == string.Empty) {
            return;
        }

        if (roomType == Chat.RoomType.Private) {
            chatPrefabs.ChatClient.m_ChatPanel.SendMessageRequest(privateChannelID, text);
        } else {
            chatPrefabs.ChatClient.m_ChatPanel.SendMessageRequest(channelName, text);
        }
    }

    //Делаем ввод в поле при нажатии на Enter
    public void OnSubmit() {
        // Accepts either Return or the keypad Enter pressed in the current frame.
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) {
            OnSendButton();
        }
    }
    #endregion

    public Chat.RoomType GetRoomType() {
        return roomType;
    }
}
