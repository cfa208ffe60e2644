/*
 * Draws a battle run by the base Battle class in a Unity scene. The base class calls the overrides
 * here to create, move, fire from and destroy 3D objects for ships and modules, and to manage
 * floating health labels. Dictionaries map each battle entity to its spawned GameObject and each
 * spawned object to its label, and LateUpdate moves the labels every frame. Every shot goes
 * through Fire, which lets each shooter and weapon pair fire at most once per shootTime and drives
 * the shared F3DFXController; Finish and the round-end handler report to the server through
 * PhotonClient.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using Entities;
using SharedLib;
using SharedLib.RequestResults;

public class UnityBattle : Battle
{
    /// <summary>
    /// Scene script that supplies the prefabs, parent objects, cameras and UI panels; almost every
    /// method here reads it, so it must be set before Start runs.
    /// </summary>
    BattleScript battleScript;
    /// <summary>
    /// Camera of the canvas above HealthsPlace, looked up lazily in LateUpdate and looked up again
    /// on each frame while it is still null.
    /// </summary>
    Camera uiCamera = null;
    static Action<ParticleSystem> fx = null;
    /// <summary>
    /// Minimum number of seconds between two shots of the same armament type from the same shooter
    /// transform.
    /// </summary>
    float shootTime = 0.3f;

    struct LastShoot
    {
        public Dictionary<ArmamentType, DateTime> LastShoots { get; set; }
    }
    /// <summary>
    /// Keyed by the shooter's Transform, so ships and modules share one throttle table.
    /// </summary>
    Dictionary<Transform, LastShoot> lastShootTime = new Dictionary<Transform, LastShoot>();
    Dictionary<ShipInWave, GameObject> createdShips = new Dictionary<ShipInWave, GameObject>();
    Dictionary<ModuleInBattle, GameObject> createdModules = new Dictionary<ModuleInBattle, GameObject>();
    /// <summary>
    /// Keys are the objects held in createdShips and createdModules, so a label can be found from
    /// either kind of entity through its object.
    /// </summary>
    Dictionary<GameObject, GameObject> createdLabels = new Dictionary<GameObject, GameObject>(); // <objAs3D, label>

    #region Initialize
    public UnityBattle(
        BattleScript battleScript,
        uint emulationSpeed,
        int defenderUserId, int? defenderFleetId,
        int attackUserId, int? attackFleetId,
        int battleId
    )
        : base(
            false,
            IUMobileApp.Repo.DbWorker,
            emulationSpeed,
            defenderUserId, defenderFleetId,
            attackUserId, attackFleetId,
            battleId
        )
    {
        IUMobileApp.IsBattleRun = true;
        this.battleScript = battleScript;
        // When the local user is the attacker, the defender is drawn at the top of the screen
        // instead.
        if (DefenderUserId != IUMobileApp.User.Id)
            isDefenderOnBottomOfTheScreen = false;
        // Called last, so battleScript and the screen side are already set when the base battle
        // begins.
        Start();
    }
    #endregion Initialize

    #region Update UI
    /// <summary>
    /// Projects each labelled object's world position through Camera3d into screen pixels, then
    /// places the label either at those pixels (no canvas camera) or at the matching point in front
    /// of the UI camera.
    /// </summary>
    public void LateUpdate()
    {
        if (uiCamera == null)
            uiCamera = battleScript.HealthsPlace.GetComponentInParent<Canvas>().worldCamera;

        foreach (KeyValuePair<GameObject, GameObject> item in createdLabels)
        {
            var point = RectTransformUtility.WorldToScreenPoint(battleScript.Camera3d, item.Key.transform.position);

            // Если юай нет в родителях канваса
            if (uiCamera == null)
            {
                item.Value.transform.position = point;
            }
            // Если юай в родителе канваса
            else
            {
                // point has no depth, so the converted point lies on the UI camera's own depth
                // plane; the fixed Z offset below moves it off that plane.
                Vector3 wPoint = uiCamera.ScreenToWorldPoint(point);
                // Смещаем Z на постоянную величину чтобы надписаять было на одинаковом уровне за кораблем
                wPoint = (Vector3.forward * 10) + wPoint;
                // Присваиваем позицию
                item.Value.transform.position = wPoint;
            }
        }
    }
#endregion Update UI

    #region Battle visualisation
    /// <summary>
    /// weaponIndex 0, 1 and 2 select the ship type's primary, secondary and extra armament, and any
    /// other index throws. A shot is skipped when either side has no spawned object, for example
    /// after it has been destroyed.
    /// </summary>
    protected override void OnShoot(ShipInWave ship, ShipInWave enemy, int weaponIndex)
    {
        if (createdShips.ContainsKey(ship) && createdShips.ContainsKey(enemy))
        {
            var shipComponents = IUMobileApp.Repo.ShipComponentsRepo.GetByType(ship.Ship.Type);

            if (weaponIndex == 0)
            {
                Fire(
                    createdShips[ship].transform,
                    createdShips[enemy].transform,
                    shipComponents.PrimaryArmamentType
                );
            }
            else if (weaponIndex == 1)
            {
                Fire(
                    createdShips[ship].transform,
                    createdShips[enemy].transform,
                    shipComponents.SecondaryArmamentType.Value
                );
            }
            else
            if (weaponIndex == 2)
            {
                Fire(
                    createdShips[ship].transform,
                    createdShips[enemy].transform,
                    shipComponents.ExtraArmamentType.Value
                );
            }
            else

                throw new NotImplementedException();
        }
    }
    /// <summary>
    /// The armament comes from the module type, and a type with no mapping throws before the turret
    /// turns.
    /// </summary>
    protected override void OnShoot(ModuleInBattle module, ShipInWave enemy)
    {
        if (createdModules.ContainsKey(module) && createdShips.ContainsKey(enemy))
        {
            var moduleObj = createdModules[module];
            var shipObj = createdShips[enemy];

            ArmamentType? arr = GetArmamentTypeByModuleType(module.ModuleGroup.Key);
            if (arr != null)
                Fire(moduleObj.transform, shipObj.transform, arr.Value);
            else
                throw new NotImplementedException();

            // The turret turns toward its target even when Fire dropped the shot because of the
            // throttle.
            moduleObj.transform.LookAt(shipObj.transform);
        }
    }
    /// <summary>
    /// Same weapon selection as the ship-versus-ship overload, with the target taken from
    /// createdModules.
    /// </summary>
    protected override void OnShoot(ShipInWave ship, ModuleInBattle enemy, int weaponIndex)
    {
        if (createdShips.ContainsKey(ship) && createdModules.ContainsKey(enemy))
        {
            var shipComponents = IUMobileApp.Repo.ShipComponentsRepo.GetByType(ship.Ship.Type);

            if (weaponIndex == 0)
            {
                Fire(
                    createdShips[ship].transform,
                    createdModules[enemy].transform,
                    shipComponents.PrimaryArmamentType
                );
            }
            else
            if (weaponIndex == 1)
            {
                Fire(
                    createdShips[ship].transform,
                    createdModules[enemy].transform,
                    shipComponents.SecondaryArmamentType.Value
                );
            }
            else
            if (weaponIndex == 2)
            {
                Fire(
                    createdShips[ship].transform,
                    createdModules[enemy].transform,
                    shipComponents.ExtraArmamentType.Value
                );
            }
            else
                throw new NotImplementedException();
        }
    }

    /// <summary>
    /// After the throttle check, finds or creates a "F3DGun" child as the muzzle and aims it at a
    /// point near the target. It then points the shared effect controller's sockets at that muzzle,
    /// selects the effect and fires a single shot.
    /// </summary>
    void Fire(Transform from, Transform to, ArmamentType weaponType)
    {
        #region Запрет на постоянный огонь
        if (!lastShootTime.ContainsKey(from))
        {
            lastShootTime.Add(from, new LastShoot { LastShoots = new Dictionary<ArmamentType, DateTime>() });
        }
        if (!lastShootTime[from].LastShoots.ContainsKey(weaponType))
        {
            // Seeding with now minus shootTime makes the first shot pass: elapsed is 0.3 s, which
            // is not below shootTime of 0.3 s.
            lastShootTime[from].LastShoots.Add(weaponType, SharedTime.Now.AddSeconds(-shootTime));
        }
        // For example, a second shot 0.1 s later gives 0.1 < 0.3 and returns early; the timestamp
        // is only refreshed by shots that pass.
        if ((SharedTime.Now - lastShootTime[from].LastShoots[weaponType]).TotalSeconds < shootTime)
            return;
        lastShootTime[from].LastShoots[weaponType] = SharedTime.Now;
        #endregion Запрет на постоянный огонь

        Transform G = null;

        // The muzzle is created once per shooter and found again by name on later shots.
        G = from.FindChild("F3DGun");
        if (G == null)
        {
            G = from.gameObject.AddChild(new GameObject("F3DGun")).transform;
            G.localScale = Vector3.one * 0.1f;
            G.name = "F3DGun";
        }

        float kR = 2;
        // The aim point is jittered by up to kR units in X and Z at the target's height, so
        // repeated shots do not converge on one spot.
        var pos = new Vector3(to.position.x + UnityEngine.Random.Range(-kR, kR), to.position.y, to.position.z + UnityEngine.Random.Range(-kR, kR));
        G.LookAt(pos);
        // The controller is a single shared instance, so every socket is re-pointed at this
        // shooter's muzzle on each call.
        F3DFXController.instance.TurretSocket = new Transform[] { G, G, G, G };

        // Each armament type selects one effect, and a type not listed here throws.
        switch (weaponType)
        {
            case ArmamentType.Plasma:
                F3DFXController.instance.SetWeapon(F3DFXType.RailGun);//заплатка
                break;
            case ArmamentType.Rail:
                F3DFXController.instance.SetWeapon(F3DFXType.LaserImpulse);
                break;
            case ArmamentType.Sphere:
                F3DFXController.instance.SetWeapon(F3DFXType.PlasmaGun);
                break;
            case ArmamentType.Torp:
                F3DFXController.instance.SetWeapon(F3DFXType.Seeker);
                break;
            default:
                throw new NotImplementedException();
        }

        // Stop is called right after Fire, so each call produces one shot.
        F3DFXController.instance.Fire();
        F3DFXController.instance.Stop();
    }
    #endregion Battle visualisation

    #region Destroy
    /// <summary>
    /// Removes the ship's object and its map entry. On death it also spawns a random explosion
    /// prefab at the old position, which destroys itself after 5 seconds.
    /// </summary>
    protected override void DestroyShipObject(ShipInWave ship, bool isDeath)
    {
        if (createdShips.ContainsKey(ship))
        {
            var obj = createdShips[ship];
            UnityEngine.Object.Destroy(obj);
            createdShips.Remove(ship);
            if (isDeath)
            {
                var go = battleScript.BattlePlace.AddChild(battleScript.ExplosionPrefabs[UnityEngine.Random.Range(0, battleScript.ExplosionPrefabs.Count)]);
                PrepareForge3dParticles(go);
                // obj can still be read here because Object.Destroy only takes effect at the end
                // of the frame.
                go.transform.position = obj.transform.position;


                UnityEngine.Object.Destroy(go, 5);
            }
        }
    }
    /// <summary>
    /// Turns off looping so the explosion plays once, and sets Hierarchy scaling so halving the
    /// root scale also shrinks the particles.
    /// </summary>
    void PrepareForge3dParticles(GameObject particles) {
        var ps = particles.GetComponentsInChildren<ParticleSystem>().ToList();
        ps.ForEach(x => { x.loop = false; x.scalingMode = ParticleSystemScalingMode.Hierarchy; });
        particles.transform.localScale = Vector3.one * 0.5f;
    }
    protected override void DebugLog(string str)
    {
        UnityEngine.Debug.Log(str);
    }
    /// <summary>
    /// Mirror of DestroyShipObject, working on createdModules.
    /// </summary>
    protected override void DestroyModuleObject(ModuleInBattle module, bool isDeath)
    {
        if (createdModules.ContainsKey(module))
        {
            var obj = createdModules[module];

            UnityEngine.Object.Destroy(obj);

            createdModules.Remove(module);

            if (isDeath)
            {
                var go = battleScript.BattlePlace.AddChild(battleScript.ExplosionPrefabs[UnityEngine.Random.Range(0, battleScript.ExplosionPrefabs.Count)]);
                PrepareForge3dParticles(go);
                go.transform.position = obj.transform.position;


                UnityEngine.Object.Destroy(go, 5);
            }
        }
    }

    /// <summary>
    /// Tells the server the battle is over, restores the menu and header and clears the battle
    /// flag. It then replaces the battle window with the user's own station and shows the result
    /// modal over it.
    /// </summary>
    protected override void Finish(BattleOutputParams battleOutputParams)
    {
        UnityEngine.Debug.Log("FINISH");
        PhotonClient.Instance.SendRequest<bool>(RequestCode.NotifyBattleFinished);
        battleScript.canvas.menu.SetActive(true);
        battleScript.canvas.header.SetActive(true);
        IUMobileApp.IsBattleRun = false;
        battleScript.BattleModalWindow.SetActive(false);
        battleScript.SpaceStationModal.ShowForUser(null, IUMobileApp.User.Id);
        battleScript.BattleResultModal.Show(battleScript.canvas.spaceStationModalWindow, battleOutputParams);
    }

    #endregion Destroy

    #region Create
    /// <summary>
    /// Only Z is updated; X and Y keep the values set when the object was created.
    /// </summary>
    protected override void ShipObjPositionChanged(ShipInWave ship)
    {
        var pos = GetPositionIn3d(ship.LineIndex, ship.PosY);
        var obj = createdShips[ship];

        obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y, pos.z);
    }
    /// <summary>
    /// Picks the prefab from the ship type's ModelIndex. Ships not moving from defender to attacker
    /// are turned 180 degrees to face the other way.
    /// </summary>
    protected override void CreateShipObject(ShipInWave siw, string name, float y)
    {
        ShipComponents sp = IUMobileApp.Repo.ShipComponentsRepo.GetByType(siw.Ship.Type);
        var go = battleScript.BattlePlace.AddChild(battleScript.ShipPrefabs[sp.ModelIndex]);
        go.name = name;

        go.transform.localScale = Vector3.one * battleScript.shipsScale;
        go.transform.position = GetPositionIn3d(siw.LineIndex, y);

        if (siw.Direction != (int)BattleDirection.fromDefenderToAttacker)
            go.transform.Rotate(0, 180, 0);

        // Later callbacks find the ship only through this entry, and Add throws if the same
        // ShipInWave is created twice.
        createdShips.Add(siw, go);
    }

    /// <summary>
    /// Создает объект 3Д и добавляет его в словарь созданных
    /// </summary>
    /// <param name="mib"></param>
    /// <param name="name"></param>
    protected override void CreateModuleObject(ModuleInBattle mib, string name)
    {
        // The model index comes from the module's type, looked up with ModuleGroup.Key.
        var mc = IUMobileApp.Repo.ModuleComponentsRepo.GetByType(mib.ModuleGroup.Key);

        SelectableToCameraObject go = battleScript.ModulePlace.AddChild<SelectableToCameraObject>(battleScript.SpaceStationModal.buildings3dPrefabs[mc.ModelIndex]);
        go.name = name;
        #region Постановка на плоскость
        go.transform.localScale = Vector3.one * battleScript.modulesScale;

        go.transform.position = GetPositionIn3d(mib.LineIndex, mib.PosY);
        // Modules on the far side (PosY above 0) are turned around to face the other side.
        if (mib.PosY > 0)
            go.transform.Rotate(0, 180, 0);
        #endregion Постановка на плоскость
        #region Положение в пространстве

        // Non-gun modules get a fixed tilt for display, while guns stay level at half the module
        // scale.
        if (!isGun(mc.Type))
            go.transform.Rotate(50, 300, 315);
        else
            go.transform.localScale = go.transform.localScale/2f;
        #endregion Положение в пространстве
        // The underlying GameObject is stored, so modules and ships share one type of key in
        // createdLabels.
        createdModules.Add(mib, go.gameObject);
    }
    /// <summary>
    /// Добавление показа хп над созданным объектом
    /// * должен быть в создании
    /// </summary>
    /// <param name="module"></param>
    /// <param name="text"></param>
    protected override void AddLabel(ModuleInBattle module, string text)
    {
        // The indexer throws if the module has no object yet, and createdLabels.Add throws if the
        // object already has a label.
        var go = createdModules[module];

        GameObject label = battleScript.HealthsPlace.AddChild(battleScript.HealthPrefab);

        createdLabels.Add(go, label);
        // Fills in the first text right away through the same path that later updates use.
        ChangeLabel(module, text);
    }

    protected override void AddLabel(ShipInWave ship, string text)
    {
        var go = createdShips[ship];

        var label = battleScript.HealthsPlace.AddChild(battleScript.HealthPrefab);

        createdLabels.Add(go, label);
        ChangeLabel(ship, text);
    }
    #endregion Create

    #region Delete / Change labels
    /// <summary>
    /// Does nothing when the module or its label does not exist.
    /// </summary>
    protected override void DeleteLabel(ModuleInBattle module)
    {
        if (createdModules.ContainsKey(module))
        {
            var go = createdModules[module];
            if (createdLabels.ContainsKey(go))
            {
                var label = createdLabels[go];
                UnityEngine.Object.Destroy(label);
                createdLabels.Remove(go);
            }
        }
    }
    protected override void DeleteLabel(ShipInWave ship)
    {
        if (createdShips.ContainsKey(ship))
        {
            var go = createdShips[ship];
            if (createdLabels.ContainsKey(go))
            {
                var label = createdLabels[go];
                UnityEngine.Object.Destroy(label);
                createdLabels.Remove(go);
            }
        }
    }
    /// <summary>
    /// Writes the text into the first Text component found under the label, and does nothing when
    /// there is no object or label.
    /// </summary>
    protected override void ChangeLabel(ModuleInBattle module, string text)
    {
        if (createdModules.ContainsKey(module))
        {
            var go = createdModules[module];
            if (createdLabels.ContainsKey(go))
            {
                GameObject label = createdLabels[go];
                label.GetComponentInChildren<UnityEngine.UI.Text>().text = text;
            }
        }
    }

    protected override void ChangeLabel(ShipInWave ship, string text)
    {
        if (createdShips.ContainsKey(ship))
        {
            var go = createdShips[ship];
            if (createdLabels.ContainsKey(go))
            {
                GameObject label = createdLabels[go];
                label.GetComponentInChildren<UnityEngine.UI.Text>().text = text;
            }
        }
    }
    #endregion Delete

    #region Synchronization
    /// <summary>
    /// Sends the same finished notification as Finish, and handles the reply in
    /// WaitForServerRoundEnd.
    /// </summary>
    public override void OnRoundEndOnClient()
    {
        DebugLog("OnRoundEndOnClient");
        PhotonClient.Instance.SendRequest<bool>(RequestCode.NotifyBattleFinished, (isDispatched, msg, dummy) => WaitForServerRoundEnd(isDispatched, msg, dummy));
    }

    /// <summary>
    /// Описывает действия которые нужно выполнить после того как все принимающие стороны успешно QUEUE
    /// </summary>
    protected override void OnNextRoundStart()
    {
        DebugLog("OnNextRoundStart");
        // Hides the tactics button, open windows and the round timer panel while the next round
        // plays.
        battleScript.bnChangeTactics.gameObject.SetActive(false);

        battleScript.canvas.CloseWindows();
        battleScript.behindRoundTimeLeftText.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// If the request was delivered and the server has not yet ended the round, marks a request as
    /// in progress; msg and dummy are not read.
    /// </summary>
    void WaitForServerRoundEnd(bool isDispatched, string msg, bool dummy)
    {
        if (isDispatched)
        {
            if (!battleScript.IsRoundEndedByServer)
            {
                IUMobileApp.IsRequestInProgress = true;
            }
        }
    }
    #endregion Synchronization

    #region Under construction
    /// <summary>
    /// True only for the four listed gun module types.
    /// </summary>
    bool isGun(ModuleType type) {
        return type == ModuleType.GunBallistic
            || type == ModuleType.GunLaser
            || type == ModuleType.GunPlasma
            || type == ModuleType.GunRail
            ;
    }
    void DeleteLabel(GameObject go)
    {
        if (createdLabels.ContainsKey(go))
        {
            var label = createdLabels[go];
            UnityEngine.Object.Destroy(label);
            createdLabels.Remove(go);
        }
    }

    /// <summary>
    /// y - в условных единицах боя
    /// </summary>
    /// <param name="lineIndex"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    Vector3 GetPositionIn3d(int lineIndex, float y)
    {
        // Clamps y to 0..1000 battle units and maps it to viewport Y 0.1..0.9; the eight lanes of
        // width 0.125 span the viewport's X. Example: lane 2 at y 500 gives X 0.3125 and Y
        // 0.5·0.8+0.1 = 0.5.
        y = Mathf.Clamp(y, 0, 1000f);

        float shiftX = 0.125f;

        float xResultInPercents = shiftX * lineIndex + shiftX / 2;

        Bounds rect2D = RectTransformUtility.CalculateRelativeRectTransformBounds(battleScript.battleRect);
        float height = rect2D.size.y;

        float z = 0f;

        float movingRectY = 0.8f;
        float dY = 1 - movingRectY;

        RaycastHit hit;
        // Casts a ray from Camera3d through that viewport point and keeps the hit's X and Z at
        // height 0; with no hit the result is the origin.
        if (Physics.Raycast(battleScript.Camera3d.ViewportPointToRay(new Vector3(
            xResultInPercents, 0.001f * y * movingRectY + dY / 2, z
        )), out hit))
            return new Vector3(hit.point.x, 0, hit.point.z);

        return Vector3.zero;
    }
    #endregion Under construction
}
