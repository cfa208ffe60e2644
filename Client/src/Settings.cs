using System.Collections.Generic;
using System.Linq;
using Entities;
using SharedLib;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Интерфейс окна настроек игры.
/// </summary>
public class Settings : MonoBehaviour
{
    /// <summary>
    /// Объект, владеющий кнопками, которые раскрывают различные страницы настроек.
    /// </summary>
    public GameObject buttonsContainer;

    /// <summary>
    /// Объект, владеющий страницами с настройками.
    /// </summary>
    public GameObject pagesContainer;

    /// <summary>
    /// Список объектов, которые устанавливают привязку кнопки настроек к конкретной странице.
    /// </summary>
    public List<ButtonToPage> buttonsWithPages;

    /// <summary>
    /// Кнопка написания вопроса.
    /// </summary>
    public Button bnWriteQuestion;

    [Header("Game")]

    /// <summary>
    /// Лейбл, отображающий заглавие к полю ввода почты.
    /// </summary>
    public Text lbEmail;

    /// <summary>
    /// Кнопка подтверждения почты.
    /// </summary>
    public Button bnEmail;

    /// <summary>
    /// Поле ввода почты.
    /// </summary>
    public InputField inEmail;

    /// <summary>
    /// Слайдер задержки панорамы камеры.
    /// </summary>
    public Slider lbCameraInertia;

    /// <summary>
    /// Чекбокс выбора приемлемости обучения.
    /// </summary>
    public Toggle isTutorial;

    [Header("Video")]

    /// <summary>
    /// Чекбокс координирования анизотропной фильтрации.
    /// </summary>
    public Toggle isAF;

    /// <summary>
    /// Чекбокс координирования вертикальной синхронизации.
    /// </summary>
    public Toggle isVSync;

    /// <summary>
    /// Слайдер координирования антиалиасинга.
    /// </summary>
    public Slider lbAA;

    /// <summary>
    /// Чекбокс координирования мягких частиц.
    /// </summary>
    public Toggle isSP;

    /// <summary>
    /// Слайдер координирования качества текстур.
    /// </summary>
    public Slider lbTQ;

    /// <summary>
    /// Слайдер координирования качества моделей.
    /// </summary>
    public Slider lbLQ;

    /// <summary>
    /// Слайдер координирования качества теней.
    /// </summary>
    public Slider lbShadows;

    /// <summary>
    /// Слайдер координирования разрешения теней.
    /// </summary>
    public Slider lbShadowsResolution;

    /// <summary>
    /// Чекбокс координирования проекции теней.
    /// </summary>
    public Toggle isShadowProjection;

    /// <summary>
    /// Слайдер координирования дистанции отображения полигонов с тенями.
    /// </summary>
    public Slider lbShadowDistance;

    /// <summary>
    /// Слайдер координирования количества каскадов для дистанции отображения полигонов с тенями.
    /// </summary>
    public Slider lbShadowCascades;

    [Header("Sound")]

    /// <summary>
    /// Общий ползунок звуков.
    /// </summary>
    public Slider slCommonVol;

    /// <summary>
    /// Ползунок звуков музыки.
    /// </summary>
    public Slider slMusicVol;

    /// <summary>
    /// Ползунок звуков игровых эффектов.
    /// </summary>
    public Slider slEffectsVol;

    /// <summary>
    /// Ползунок звуков интерфейса.
    /// </summary>
    public Slider slUIVol;

    [Header("Notification")]

    /// <summary>
    /// Чекбокс координирования получения уведомлений.
    /// </summary>
    public Toggle isPushNotification;

    /// <summary>
    /// Чекбокс координирования подписки на рассылку уведомлений про новости проекта.
    /// </summary>
    public Toggle isNewsEmail;

    /// <summary>
    /// Чекбокс подписки на рассылку уведомлений про обновления проекта.
    /// </summary>
    public Toggle isUpdatesEmail;

    [Header("Etc.")]

    /// <summary>
    /// Ссылка на мендежер проигрывания музыки.
    /// </summary>
    public MusicManager musicManager;

    /// <summary>
    /// Список звуков интерфейса.
    /// </summary>
    public List<AudioSource> uiAudioSources;

    /// <summary>
    /// Проверяет изменения сущностей в реальном времени для перезаполнения полей интерфеса.
    /// </summary>
    ChangeChecker checker = new ChangeChecker();

    /// <summary>
    /// Обработчик события "OnAwake" в жизни объекта.
    /// </summary>
    private void Awake()
    {
        // Открывает окно написания вопроса модераторам
        bnWriteQuestion.onClick.SetListener(() => OnAskQuestionBtnClick());

        // Устанавливает COMM значение CameraInertia
        lbCameraInertia.gameObject.SetEvent(EventTriggerType.PointerUp, data =>
        {
            // Values are stored on PointerUp rather than on every value change, so a drag writes
            // the setting once when the finger lifts, and the slider changes made by Fill never
            // write back.
            IUMobileSettings.CameraInertia = (int)lbCameraInertia.value;
            // The value label is refreshed only here and in Start, so it tracks the value that was
            // stored.
            SetSliderValue(lbCameraInertia);
        });

        // Отслеживает изменения полей сущностей
        ChangeNotifier.AddListener(checker, typeof(User));

        // Устанавливает COMM значение IsTutorial
        isTutorial.onValueChanged.SetListener(val =>
        {
            // Toggle listeners also fire when Fill sets isOn to a different value; that only
            // writes the stored value back to itself.
            IUMobileSettings.Tutorial = val;
        });

        // Устанавливает COMM значение CommonVolume
        slCommonVol.gameObject.SetEvent(EventTriggerType.PointerUp,
            data =>
            {
                IUMobileSettings.CommonVolume = slCommonVol.value;
                SetSliderValue(slCommonVol);
            });

        // Устанавливает COMM значение MusicVolume
        slMusicVol.gameObject.SetEvent(EventTriggerType.PointerUp,
            data =>
            {
                IUMobileSettings.MusicVolume = slMusicVol.value;
                SetSliderValue(slMusicVol);
                // Must come after the store above, because the music manager rereads the volume
                // from the saved settings.
                musicManager.UpdateVolumeFromPrefs();
            });

        // Устанавливает COMM значение EffectsVolume
        slEffectsVol.gameObject.SetEvent(EventTriggerType.PointerUp,
            data =>
            {
                IUMobileSettings.EffectsVolume = slEffectsVol.value;
                SetSliderValue(slEffectsVol);
            });

        // Устанавливает COMM значение UIVolume
        slUIVol.gameObject.SetEvent(EventTriggerType.PointerUp,
            data =>
            {
                IUMobileSettings.UIVolume = slUIVol.value;
                SetSliderValue(slUIVol);

                // UI volume is also applied at once to every source in the list, not only saved.
                uiAudioSources.ForEach(x => x.volume = slUIVol.value);
            });

        // Устанавливает COMM значение IsPushNotifications
        isPushNotification.onValueChanged.SetListener(val =>
        {
            IUMobileSettings.IsPushNotifications = val;
        });

        // Устанавливает COMM значение VideoIsAF
        isAF.onValueChanged.SetListener(val =>
        {
            IUMobileSettings.VideoIsAF = val;
        });

        // Устанавливает COMM значение VideoIsVSync
        isVSync.onValueChanged.SetListener(val =>
        {
            IUMobileSettings.VideoIsVSync = val;
        });

        // Устанавливает COMM значение VideoLbAA
        lbAA.gameObject.SetEvent(EventTriggerType.PointerUp, data =>
        {
            IUMobileSettings.VideoLbAA = (int)lbAA.value;
            SetSliderValue(lbAA);
        });

        // Устанавливает COMM значение VideoIsSP
        isSP.onValueChanged.SetListener(val =>
        {
            IUMobileSettings.VideoIsSP = val;
        });

        // Устанавливает COMM значение VideoLbTQ
        lbTQ.gameObject.SetEvent(EventTriggerType.PointerUp, data =>
        {
            IUMobileSettings.VideoLbTQ = (int)lbTQ.value;
            SetSliderValue(lbTQ);
        });

        // Устанавливает COMM значение VideoLbLQ
        lbLQ.gameObject.SetEvent(EventTriggerType.PointerUp, data =>
        {
            IUMobileSettings.VideoLbLQ = (int)lbLQ.value;
            SetSliderValue(lbLQ);
        });

        // Устанавливает COMM значение VideoLbShadows
        lbShadows.gameObject.SetEvent(EventTriggerType.PointerUp, data =>
        {
            IUMobileSettings.VideoLbShadows = (int)lbShadows.value;
            SetSliderValue(lbShadows);
        });

        // Устанавливает COMM значение VideoLbShadowsResolution
        lbShadowsResolution.gameObject.SetEvent(EventTriggerType.PointerUp, data =>
        {
            IUMobileSettings.VideoLbShadowsResolution = (int)lbShadowsResolution.value;
            SetSliderValue(lbShadowsResolution);
        });

        // Устанавливает COMM значение VideoIsShadowProjection
        isShadowProjection.onValueChanged.SetListener(val =>
        {
            IUMobileSettings.VideoIsShadowProjection = val;
        });

        // Устанавливает COMM значение VideoLbShadowDistance
        lbShadowDistance.gameObject.SetEvent(EventTriggerType.PointerUp, data =>
        {
            IUMobileSettings.VideoLbShadowDistance = (int)lbShadowDistance.value;
            SetSliderValue(lbShadowDistance);
        });

        // Устанавливает COMM значение VideoLbShadowCascades
        lbShadowCascades.gameObject.SetEvent(EventTriggerType.PointerUp, data =>
        {
            IUMobileSettings.VideoLbShadowCascades = (int)lbShadowCascades.value;
            SetSliderValue(lbShadowCascades);
        });
    }

    /// <summary>
    /// Expects the slider's parent to hold at least three Text components in hierarchy order: index
    /// 1 gets the current value and index 2 the maximum. Fewer than three throws
    /// IndexOutOfRangeException.
    /// </summary>
    private void SetSliderValue(Slider slider)
    {
        var parameters = slider.transform.parent.GetComponentsInChildren<Text>(true);
        parameters[1].text = slider.value.NumToShortStr();
        parameters[2].text = slider.maxValue.NumToShortStr();
    }

    /// <summary>
    /// Обработчик события "OnStart" в жизни объекта.
    /// </summary>
    private void Start()
    {
        // Passing true includes sliders on inactive pages, so hidden pages also get their labels
        // filled.
        var sliders = pagesContainer.GetComponentsInChildren<Slider>(true);
        foreach (var slider in sliders)
        {
            SetSliderValue(slider);
        }

        // Координирует кнопки с демонстрируемыми страницами
        foreach (var bwp in buttonsWithPages)
        {
            // Copied to locals so each listener keeps its own button and page.
            var bn = bwp.button;
            var page = bwp.page;
            bwp.button.onClick.SetListener(() =>
            {
                SelectButton(bn);
                SelectPage(page);
            });
        }

        // Unity calls OnEnable before Start. On that first call the page listeners are not yet
        // set, so the default click does nothing until it is repeated here.
        OnEnable();
    }

    /// <summary>
    /// Обработчик события "OnEnable" в жизни объекта.
    /// </summary>
    void OnEnable()
    {
        // Активирует кнопку перехода по умолчанию
        buttonsWithPages.First().button.OnPointerClick(new PointerEventData(EventSystem.current));

        // Заполняет поля
        Fill();
    }

    /// <summary>
    /// Обработчик события "OnUpdate" в жизни объекта.
    /// </summary>
    private void Update()
    {
        // Refills the whole form whenever a watched User changes, for example when the email
        // becomes approved or a restore code arrives.
        if (checker.IsUpdated)
        {
            Fill();
        }
    }

    /// <summary>
    /// Активирует страницу с опциями.
    /// </summary>
    /// <param name="page">Страница с опциями.</param>
    private void SelectPage(GameObject page)
    {
        // Hides every child page before showing the chosen one. A page outside pagesContainer
        // would stay visible next to it.
        foreach (Transform child in pagesContainer.transform)
        {
            child.gameObject.SetActive(false);
        }

        page.SetActive(true);
    }

    /// <summary>
    /// Активирует кнопку для перехода на страницу настроек.
    /// </summary>
    /// <param name="bn">Кнопка для активации.</param>
    private void SelectButton(Button bn)
    {
        // Without the includeInactive flag only active buttons are reset to the standard color.
        buttonsContainer.GetComponentsInChildren<Button>().ToList().ForEach(x =>
        {
            x.SetBtnImageColor(UnityConstants.StandardBtnColor);
        });

        bn.SetBtnImageColor(UnityConstants.ActiveMenuBtnColor);
    }

    /// <summary>
    /// Вызывает микро-окно написания вопроса Администраторам из способов помощи в игре.
    /// </summary>
    private void OnAskQuestionBtnClick()
    {
        var mainCanvas = FindObjectOfType<MainCanvas>();
        // The recipients are the active users with the Admin or Moderator role.
        var moders = IUMobileApp.Repo.UserRepo.GetActiveUsers().Where(x => x.Role == UserRole.Admin || x.Role == UserRole.Moderator).ToArray();
        mainCanvas.sendMail.Show(gameObject, "Help.AskQuestionToModerators".Localize(), null, moders);
    }

    /// <summary>
    /// Заполняет поля параметрами из профиля пользователя.
    /// </summary>
    void Fill()
    {
        // Игровые параметры
        if (!IUMobileApp.User.IsEmailApproved)
        {
            // Email confirmation has two steps. With no restore code yet, the button sends the
            // typed email. Once a code exists, it sends the typed text as the code.
            bnEmail.gameObject.SetActive(true);
            if (string.IsNullOrEmpty(IUMobileApp.User.RestoreCode))
            {
                lbEmail.text = "Guide.WriteEmail".Localize();
                inEmail.text = IUMobileApp.User.Email;
                bnEmail.GetComponentInChildren<Text>().text = "Guide.Apply".Localize();
                bnEmail.onClick.SetListener(() =>
                {
                    // Arguments are email then code; the unused one is sent as an empty string.
                    PhotonClient.Instance.SendRequest<bool>(RequestCode.SetEmail, null,
                        inEmail.text, string.Empty);
                });
            }
            else
            {
                lbEmail.text = "Guide.EnterCode".Localize();
                inEmail.text = string.Empty;
                bnEmail.GetComponentInChildren<Text>().text = "Guide.Done".Localize();
                bnEmail.onClick.SetListener(() =>
                {
                    PhotonClient.Instance.SendRequest<bool>(RequestCode.SetEmail, null,
                        string.Empty, inEmail.text);
                });
            }
        }
        else
        {
            // Once the email is approved, the address is only shown and the button is hidden.
            lbEmail.text = "Settings.YouEmail".Localize();
            inEmail.text = IUMobileApp.User.Email;
            bnEmail.gameObject.SetActive(false);
        }

        // Видео параметры и COMM параметры
        lbCameraInertia.value = IUMobileSettings.CameraInertia;
        // Assigning isOn here can trigger the toggle listeners set in Awake. Assigning slider
        // values cannot, because sliders save only on PointerUp.
        isTutorial.isOn = IUMobileSettings.Tutorial;
        
        isAF.isOn = IUMobileSettings.VideoIsAF;
        isVSync.isOn = IUMobileSettings.VideoIsVSync;
        lbAA.value = IUMobileSettings.VideoLbAA;
        isSP.isOn = IUMobileSettings.VideoIsSP;
        lbTQ.value = IUMobileSettings.VideoLbTQ;
        lbLQ.value = IUMobileSettings.VideoLbLQ;
        lbShadows.value = IUMobileSettings.VideoLbShadows;
        lbShadowsResolution.value = IUMobileSettings.VideoLbShadowsResolution;
        isShadowProjection.isOn = IUMobileSettings.VideoIsShadowProjection;
        lbShadowDistance.value = IUMobileSettings.VideoLbShadowDistance;
        lbShadowCascades.value = IUMobileSettings.VideoLbShadowCascades;

        // COMM параметры
        slCommonVol.value = IUMobileSettings.CommonVolume;
        slMusicVol.value = IUMobileSettings.MusicVolume;
        slEffectsVol.value = IUMobileSettings.EffectsVolume;
        slUIVol.value = IUMobileSettings.UIVolume;
        isPushNotification.isOn = IUMobileSettings.IsPushNotifications;
        
    }
}
