/*
 * Moves the whole game state between the scene and one serialized GameDataAll object. SaveAll
 * first reads four counters from GDE. It then walks the house, storage, field and factory object
 * lists, copying PlayMaker FSM variables into data lists, takes the recipe list, and hands the
 * object to BinarySerializer. LoadAll reverses this: it deserializes, writes the counters back
 * into GDE items, and each Update method pushes record i into object i. That can mean
 * instantiating prefabs and sending FSM events. Records pair with objects by position, so the
 * inspector lists must keep the same order between a save and its load.
 */
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using UnityEngine.UI;
using System.Linq;
using System.Diagnostics;

public class LoadSaveAll : MonoBehaviour
{
    /// <summary>
    /// Written only by LoadAll, from the saved money value.
    /// </summary>
    public Text moneyText;

    /// <summary>
    /// Shared buffer: the Save methods rebuild its lists, and the Update methods read them. LoadAll
    /// and the single-section loaders replace the whole object.
    /// </summary>
    public GameDataAll gameDataAll = new GameDataAll();
    /// <summary>
    /// Key handed to BinarySerializer for save, load, delete and path logging.
    /// </summary>
    public string saveFileName = "gameSaveData";
    public GameObject gameManager;

    /// <summary>
    /// Entry i pairs with houseDataList[i]. Each object's second PlayMakerFSM must expose status
    /// and facilityId, and it needs a child named isoIcon with a SpriteRenderer.
    /// </summary>
    public List<GameObject> houseObjectList;
    /// <summary>
    /// Each object's second FSM holds status, iD, capacity, icon textures, leafCollection and
    /// storageInstanceId. It also needs a child named HProgress.
    /// </summary>
    public List<GameObject> storageObjectList;
    /// <summary>
    /// The first FSM on each field gives its iD. The second holds status, ageInDays, ready and
    /// farmContainer. Children are also addressed by index.
    /// </summary>
    public List<GameObject> fieldObjectList;
    public List<GameObject> factoryObjects;
    public RecipeManager recipeManager;
    
    /// <summary>
    /// Cloned under each filled storage on load. Its first FSM must have a leafAmountKgs array and
    /// a totalKgs int.
    /// </summary>
    public GameObject leavesPrefab;
    /// <summary>
    /// Its FSMs are used by index: 0 holds soil and plant values, 1 holds plucking and age
    /// counting, 2 holds growth.
    /// </summary>
    public GameObject farmContainerPrefab;
    void Start()
    {

    }
    void Update()
    {

    }
    /// <summary>
    /// Set a sprite to gameobjects spriterenderer from a texture2D
    /// </summary>
    /// <param name="tex"></param>
    /// <param name="go"></param>
    public void SetSpriteFromTexture(Texture2D tex, GameObject go)
    {
        // The object must have a SpriteRenderer. The tint of 0.9 slightly greys the texture.
        SpriteRenderer s = go.GetComponent<SpriteRenderer>();
        s.color = new Color(0.9f, 0.9f, 0.9f,1);
        // The sprite covers the whole texture, with a centred pivot at 100 pixels per unit, so a
        // 256x256 texture appears 2.56 units wide.
        Sprite sprite1 = Sprite.Create(tex,
              new Rect(0, 0, tex.width, tex.height),
              new Vector2(0.5f, 0.5f), 100);
        s.sprite = sprite1;

    }
    /// <summary>
    /// Updates house assets based on game data from gde
    /// </summary>
    public void UpdateHouse()
    {
        //Update house textures
        for (int i = 0; i < gameDataAll.houseDataList.Count; i++)
        {
            // houseObjectList must be at least as long as the saved house list, or this index
            // fails.
            PlayMakerFSM fsm = houseObjectList[i].GetComponents<PlayMakerFSM>()[1];
            fsm.FsmVariables.GetFsmInt("status").Value = gameDataAll.houseDataList[i].status;
            fsm.FsmVariables.GetFsmInt("facilityId").Value = gameDataAll.houseDataList[i].facilityId;
            // Sent after both variables are set, so the FSM initialises from the loaded values.
            fsm.SendEvent("Intialize From Load");
            if (gameDataAll.houseDataList[i].status != 0)
            {
                // A nonzero status selects the GDE housing entry by number; for example, status 3
                // reads HousingArea3. Status 0 leaves the prefab's own look.
                GameDataEditor.GDEHousingAreaData adata = new GameDataEditor.GDEHousingAreaData("HousingArea" + fsm.FsmVariables.GetFsmInt("status").Value);
                Texture2D tex = adata.isoIcon;
                UnityEngine.Debug.Log(tex.width);

                SetSpriteFromTexture(tex, houseObjectList[i].transform.Find("isoIcon").gameObject);


            }
        }

        //Update house lock status
        System.Collections.Generic.List<string> houseIds;
        // Lock flag i is written to the i-th HousingArea key, so the keys must come back in the
        // order they had at save time. There must also be at least as many keys as flags.
        GameDataEditor.GDEDataManager.GetAllDataKeysBySchema(GameDataEditor.GDESchemaKeys.HousingArea, out houseIds);
        for (int i = 0; i < gameDataAll.houseLockedList.Count; i++)
        {
            GameDataEditor.GDEHousingAreaData hdata = new GameDataEditor.GDEHousingAreaData(houseIds[i]);

            hdata.lockStatus = gameDataAll.houseLockedList[i];
            GameDataEditor.GDEDataManager.UpdateItem(hdata);
        }
    }
    /// <summary>
    /// Collects data to prepare for saving
    /// </summary>
    public void SaveHouseData()
    {
        UnityEngine.Debug.Log("saving data");
        // Rebuilt on each save, so the list has exactly one record per house object, in list
        // order.
        gameDataAll.houseDataList = new List<HouseData>();

        for (int i = 0; i < houseObjectList.Count; i++)
        {
            PlayMakerFSM fsm = houseObjectList[i].GetComponents<PlayMakerFSM>()[1];
            HouseData hdata = new HouseData();
            hdata.status = fsm.FsmVariables.GetFsmInt("status").Value;
            hdata.facilityId = fsm.FsmVariables.GetFsmInt("facilityId").Value;
            gameDataAll.houseDataList.Add(hdata);

        }
        
        //Save locked status
        List<string> houseIds;
        // Lock states come from GDE, not the scene, with one flag for every HousingArea key.
        GameDataEditor.GDEDataManager.GetAllDataKeysBySchema(GameDataEditor.GDESchemaKeys.HousingArea, out houseIds);
        gameDataAll.houseLockedList = new List<bool>();
        for (int i = 0; i < houseIds.Count; i++)
        {
            GameDataEditor.GDEHousingAreaData hdata = new GameDataEditor.GDEHousingAreaData(houseIds[i]);

            gameDataAll.houseLockedList.Add(hdata.lockStatus);
        }


    }

    /// <summary>
    /// Only storages saved with status 1 are rebuilt; others just get their status and iD.
    /// </summary>
    public void UpdateStorages()
    {
        for (int i = 0; i < gameDataAll.storageDataList.Count; i++)
        {
            PlayMakerFSM fsm = storageObjectList[i].GetComponents<PlayMakerFSM>()[1];
            StorageData sdata = gameDataAll.storageDataList[i];
            fsm.FsmVariables.GetFsmInt("status").Value = sdata.status;
            fsm.FsmVariables.GetFsmInt("iD").Value = sdata.iD;
            if (sdata.status == 1)
            {
                UnityEngine.Debug.Log("StorageArea" + sdata.iD);
                //Textures
                GameDataEditor.GDEStorageAreaData adata = new GameDataEditor.GDEStorageAreaData("StorageArea" + sdata.iD);
                var t = adata.isoIcon;
                fsm.FsmVariables.GetFsmTexture("isoIcon").Value = t;
                var tBusy = adata.isoIconBusy;
                fsm.FsmVariables.GetFsmTexture("isoIconBusy").Value = tBusy;
                UnityEngine.Debug.Log(t.width + " " + t.name);
                fsm.FsmVariables.GetFsmFloat("capacity").Value = adata.capacityInKgs;

                // A fresh leaves object is created under the storage on every load. Nothing here
                // removes one that already exists.
                GameObject leaves = Instantiate(leavesPrefab, storageObjectList[i].transform);
                leaves.SetActive(true);

                storageObjectList[i].transform.Find("HProgress").gameObject.SetActive(true);

                PlayMakerFSM leavesfsm = leaves.GetComponents<PlayMakerFSM>()[0];
                FsmArray leafarray = leavesfsm.FsmVariables.GetFsmArray("leafAmountKgs");
                // Resized to the saved length before Set. Saved amounts {5, 3} give an array of 2
                // with those values.
                leafarray.Resize(sdata.leafAmountKgs.Length);
                for (int k = 0; k < sdata.leafAmountKgs.Length; k++)
                {
                    leafarray.Set(k, sdata.leafAmountKgs[k]);
                }
                leavesfsm.FsmVariables.GetFsmInt("totalKgs").Value = sdata.totalKgs;

                // The leafCollection link is what SaveStorageData later follows. The refresh event
                // is sent last, after all amounts and the total are in place.
                fsm.FsmVariables.GetFsmGameObject("leafCollection").Value = leaves;

                //Refresh the image bars
                leaves.GetComponents<PlayMakerFSM>()[0].SendEvent("refresh");
            }


        }
    }

    /// <summary>
    /// For status other than 1, only status and iD are stored, so leafAmountKgs stays null.
    /// UpdateStorages reads it only at status 1.
    /// </summary>
    public void SaveStorageData()
    {
        gameDataAll.storageDataList = new List<StorageData>();

        for (int i = 0; i < storageObjectList.Count; i++)
        {
            PlayMakerFSM fsm = storageObjectList[i].GetComponents<PlayMakerFSM>()[1];
            StorageData sdata = new StorageData();
            sdata.status = fsm.FsmVariables.GetFsmInt("status").Value;
            sdata.iD = fsm.FsmVariables.GetFsmInt("iD").Value;

            if (sdata.status == 1)
            {
                sdata.capacity = fsm.FsmVariables.GetFsmFloat("capacity").Value;

                // Every storage with status 1 must have leafCollection set, because its name and
                // FSM are read immediately.
                GameObject leaves = fsm.FsmVariables.GetFsmGameObject("leafCollection").Value;
                UnityEngine.Debug.Log(fsm.FsmVariables.GetFsmInt("storageInstanceId").Value + " has leaf collection " + leaves.name);
                PlayMakerFSM leavesfsm = leaves.GetComponents<PlayMakerFSM>()[0];
                FsmArray leafarray = leavesfsm.FsmVariables.GetFsmArray("leafAmountKgs");
                sdata.leafAmountKgs = new int[leafarray.Length];

                for (int j = 0; j < leafarray.Length; j++)
                {
                    // The element is unboxed to int, so the array must hold ints.
                    int leafAmount = (int)leafarray.Get(j);
                    sdata.leafAmountKgs[j] = leafAmount;

                    UnityEngine.Debug.Log(leafAmount);
                }
                sdata.totalKgs = leavesfsm.FsmVariables.GetFsmInt("totalKgs").Value;
            }

            gameDataAll.storageDataList.Add(sdata);
        }
    }

    /// <summary>
    /// Status goes into both the field FSM and the GDE land entry. What is rebuilt depends on that
    /// status.
    /// </summary>
    public void UpdateField()
    {
        for (int i = 0; i < gameDataAll.fieldsDataList.Count; i++)
        {
            PlayMakerFSM fsm = fieldObjectList[i].GetComponents<PlayMakerFSM>()[1];
            FieldData fdata = gameDataAll.fieldsDataList[i];
            fsm.FsmVariables.GetFsmInt("status").Value = fdata.status;

            GameDataEditor.GDELandData ldata = new GameDataEditor.GDELandData("Land" + fieldObjectList[i].GetComponents<PlayMakerFSM>()[0].FsmVariables.GetFsmInt("iD"));
            ldata.status = fdata.status;

            // Status 0 restores nothing more, 1 turns on child 0, and 2 does a full farm restore.
            // Any other value only sets the status.
            switch (fdata.status)
            {
                case 0:
                    break;
                case 1:
                    // Children are addressed by index (0, 3 and 6), so the field hierarchy order
                    // must not change.
                    fieldObjectList[i].transform.GetChild(0).gameObject.SetActive(true);
                    break;
                case 2:
                    //Enable plant object
                    fieldObjectList[i].transform.GetChild(0).gameObject.SetActive(true);
                    fieldObjectList[i].transform.GetChild(6).gameObject.SetActive(true);
                    //Spawn a farm container
                    GameObject go = Instantiate(farmContainerPrefab, fieldObjectList[i].transform);
                    go.SetActive(true);
                    fsm.FsmVariables.GetFsmGameObject("farmContainer").Value = go;

                    PlayMakerFSM containerFsm = go.GetComponents<PlayMakerFSM>()[0];
                    containerFsm.FsmVariables.GetFsmFloat("pH").Value = fdata.pH;
                    containerFsm.FsmVariables.GetFsmFloat("npk").Value = fdata.npk;
                    containerFsm.FsmVariables.GetFsmFloat("org").Value = fdata.org;
                    containerFsm.FsmVariables.GetFsmFloat("tex").Value = fdata.tex;
                    containerFsm.FsmVariables.GetFsmFloat("drain").Value = fdata.drain;
                    containerFsm.FsmVariables.GetFsmFloat("depth").Value = fdata.depth;
                    containerFsm.FsmVariables.GetFsmFloat("altitude").Value = fdata.altitude;
                    containerFsm.FsmVariables.GetFsmFloat("yield").Value = fdata.yield;
                    containerFsm.FsmVariables.GetFsmInt("landAltitude").Value = fdata.landAltitude;
                    containerFsm.FsmVariables.GetFsmFloat("rooting").Value = fdata.rooting;
                    containerFsm.FsmVariables.GetFsmFloat("quality").Value = fdata.quality;
                    containerFsm.FsmVariables.GetFsmString("plantCloneGDEId").Value = fdata.plantCloneGDEId;
                    containerFsm.FsmVariables.GetFsmString("landGDEId").Value = fdata.landGDEId;
                    containerFsm.FsmVariables.GetFsmInt("ageInDays").Value = fdata.ageInDayFarm;
                    UnityEngine.Debug.Log("age in days in farm " + containerFsm.FsmVariables.GetFsmInt("ageInDays").Value);
                    containerFsm.FsmVariables.GetFsmBool("pluckingAgeReached").Value = fdata.pluckingAgeReached;
                    UnityEngine.Debug.Log("plucking age reached " + containerFsm.FsmVariables.GetFsmBool("pluckingAgeReached").Value);
                    containerFsm.FsmVariables.GetFsmFloat("restSlider").Value = fdata.restSlider;

                    // The second container FSM tracks plucking and its own day counter, which is
                    // saved separately as ageInDaysAC.
                    PlayMakerFSM plantCountFsm = go.GetComponents<PlayMakerFSM>()[1];
                    plantCountFsm.FsmVariables.GetFsmBool("pluckingOrdered").Value = fdata.pluckingOrdered;
                    UnityEngine.Debug.Log("Age counter plucking ordered " + plantCountFsm.FsmVariables.GetFsmBool("pluckingOrdered").Value);
                    plantCountFsm.FsmVariables.GetFsmInt("ageInDays").Value = fdata.ageInDaysAC;
                    UnityEngine.Debug.Log("age in days in farm age counter " + plantCountFsm.FsmVariables.GetFsmInt("ageInDays").Value);

                    UnityEngine.Debug.Log("Land GDE ID " + fdata.landGDEId);
                    UnityEngine.Debug.Log(fieldObjectList[i].name + fdata.status);


                    // Soil values are also copied into the GDE land entry, so GDE and the
                    // container agree after loading.
                    ldata.pH = fdata.pH;
                    ldata.npk = fdata.npk;
                    ldata.org = fdata.org;
                    ldata.tex = fdata.tex;
                    ldata.drain = fdata.drain;
                    ldata.depth = fdata.depth;
                    ldata.landAltitude = fdata.landAltitude;

                    // The storage link and the fieldC event are restored only when the field was
                    // saved as ready.
                    if(fdata.ready)
                    {
                        if(fdata.hasStorage)
                        {
                            foreach (GameObject childgo in storageObjectList)
                            {
                                UnityEngine.Debug.Log(fdata.storageId + " " + childgo.GetComponents<PlayMakerFSM>()[1].FsmVariables.GetFsmInt("storageInstanceId").Value);
                                // Storages are matched by storageInstanceId. The loop does not
                                // stop at a match, so the last match wins; no match leaves storage
                                // unset.
                                if (fdata.storageId == childgo.GetComponents<PlayMakerFSM>()[1].FsmVariables.GetFsmInt("storageInstanceId").Value)
                                {
                                    containerFsm.FsmVariables.GetFsmGameObject("storage").Value = childgo;
                                }

                            }


                        }
                        fsm.SendEvent("fieldC");
                        if (fdata.pluckingOrdered)
                        {
                            fieldObjectList[i].transform.GetChild(3).gameObject.SetActive(true);

                            //Plant count fsm required workers should be set to 4 when restored
                            plantCountFsm.FsmVariables.GetFsmInt("requiredWorkers").Value = 4;

                        }
                    }


                    // The third FSM handles growth. The saved babyCounter is loaded into babyInit
                    // rather than babyCounter.
                    PlayMakerFSM growFsm = go.GetComponents<PlayMakerFSM>()[2];
                    growFsm.FsmVariables.GetFsmFloat("babyInit").Value = fdata.babyCounter;
                    UnityEngine.Debug.Log("babyInit = " + growFsm.FsmVariables.GetFsmFloat("babyInit").Value);
                    growFsm.FsmVariables.GetFsmBool("babyFlag").Value = fdata.babyFlag;
                    UnityEngine.Debug.Log("baby flag =" + fdata.babyFlag);

                    //Growth automatically resumes in baby plants
                    growFsm.FsmVariables.GetFsmString("landGDEId").Value = fdata.landGDEId;

                    // Sent after babyInit, babyFlag and landGDEId are set, so the growth FSM
                    // starts from the loaded values.
                    growFsm.SendEvent("babyLoad");
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Status is read from the GDE entry Land plus the field iD (iD 4 reads Land4), not from the
    /// field FSM. ageInDays and ready are taken for every field.
    /// </summary>
    [System.Obsolete]
    public void SaveFieldData()
    {
        gameDataAll.fieldsDataList = new List<FieldData>();
        GameObject farmcon;
        PlayMakerFSM containerFsm;
        for (int i = 0; i < fieldObjectList.Count; i++)
        {
            FieldData fdata = new FieldData();
            PlayMakerFSM landFsm = fieldObjectList[i].GetComponents<PlayMakerFSM>()[0];

            fdata.iD = landFsm.FsmVariables.GetFsmInt("iD").Value;

            GameDataEditor.GDELandData ldata = new GameDataEditor.GDELandData("Land" + fdata.iD);

            PlayMakerFSM fsm = fieldObjectList[i].GetComponents<PlayMakerFSM>()[1];
            fdata.status = ldata.status;
            fdata.ageInDays = fsm.FsmVariables.GetFsmInt("ageInDays").Value;
            fdata.ready = fsm.FsmVariables.GetFsmBool("ready").Value;

            // Only status 2 captures container data; other fields keep default values in those
            // members.
            if (ldata.status == 2)
            {

                farmcon = fsm.FsmVariables.GetFsmGameObject("farmContainer").Value;
                containerFsm = farmcon.GetComponents<PlayMakerFSM>()[0];
                fdata.pH = containerFsm.FsmVariables.GetFsmFloat("pH").Value;
                fdata.npk = containerFsm.FsmVariables.GetFsmFloat("npk").Value;
                fdata.org = containerFsm.FsmVariables.GetFsmFloat("org").Value;
                fdata.tex = containerFsm.FsmVariables.GetFsmFloat("tex").Value;
                fdata.drain = containerFsm.FsmVariables.GetFsmFloat("drain").Value;
                fdata.depth = containerFsm.FsmVariables.GetFsmFloat("depth").Value;
                fdata.altitude = containerFsm.FsmVariables.GetFsmFloat("altitude").Value;
                fdata.yield = containerFsm.FsmVariables.GetFsmFloat("yield").Value;
                fdata.landAltitude = containerFsm.FsmVariables.GetFsmInt("landAltitude").Value;
                fdata.rooting = containerFsm.FsmVariables.GetFsmFloat("rooting").Value;
                fdata.quality = containerFsm.FsmVariables.GetFsmFloat("quality").Value;
                fdata.plantCloneGDEId = containerFsm.FsmVariables.GetFsmString("plantCloneGDEId").Value;
                fdata.landGDEId = containerFsm.FsmVariables.GetFsmString("landGDEId").Value;
                
                fdata.ageInDayFarm = containerFsm.FsmVariables.GetFsmInt("ageInDays").Value;
                fdata.pluckingAgeReached = containerFsm.FsmVariables.GetFsmBool("pluckingAgeReached").Value;
                fdata.restSlider = containerFsm.FsmVariables.GetFsmFloat("restSlider").Value;

                PlayMakerFSM plantCountFsm = farmcon.GetComponents<PlayMakerFSM>()[1];
                fdata.pluckingOrdered = plantCountFsm.FsmVariables.GetFsmBool("pluckingOrdered").Value;
                UnityEngine.Debug.Log("PLucking orderd save as " + fdata.pluckingOrdered);
                fdata.ageInDaysAC = plantCountFsm.FsmVariables.GetFsmInt("ageInDays").Value;

                //Growth Stuff
                PlayMakerFSM growFsm = farmcon.GetComponents<PlayMakerFSM>()[2];
                fdata.babyCounter = growFsm.FsmVariables.GetFsmFloat("babyCounter").Value;
                UnityEngine.Debug.Log(growFsm.FsmVariables.GetFsmFloat("babyCounter").Value);
                fdata.babyFlag = growFsm.FsmVariables.GetFsmBool("babyFlag").Value;


                // The storage link is saved as that storage's storageInstanceId. If no storage is
                // linked, hasStorage stays false and storageId stays 0.
                if (containerFsm.FsmVariables.GetFsmGameObject("storage").Value != null)
                {
                    fdata.hasStorage = true;
                    fdata.storageId = containerFsm.FsmVariables.GetFsmGameObject("storage").Value.GetComponents<PlayMakerFSM>()[1].FsmVariables.GetFsmInt("storageInstanceId").Value;


                    UnityEngine.Debug.Log("Store ID " + fdata.storageId);
                }


            }
            gameDataAll.fieldsDataList.Add(fdata);

        }
    }

    /// <summary>
    /// A nonzero machineStatus selects the GDE machine entry; for example, 2 reads FactoryMachine2.
    /// That entry's prefab is instantiated under the isoIcon child.
    /// </summary>
    public void UpdateFactories()
    {
        for (int i = 0; i < gameDataAll.factoryDataList.Count; i++)
        {
            PlayMakerFSM fsm = factoryObjects[i].GetComponents<PlayMakerFSM>()[1];
            FactoryData fdata = gameDataAll.factoryDataList[i];
            fsm.FsmVariables.GetFsmInt("status").Value = fdata.machineStatus;
            if (fdata.machineStatus != 0)
            {
                GameDataEditor.GDEFactoryMachineData machineData = new GameDataEditor.GDEFactoryMachineData("FactoryMachine" + fdata.machineStatus);
                UnityEngine.Debug.Log("FactoryMachine" + fdata.machineStatus);
                fsm.FsmVariables.GetFsmTexture("isoIcon").Value = machineData.isoIcon;
                fsm.FsmVariables.GetFsmTexture("isoIconBusy").Value = machineData.isoIconBusy;
                Transform isoHolder = factoryObjects[i].transform.Find("isoIcon");



                GameObject machinePrefab = Instantiate(machineData.machinePrefab, isoHolder);
                // The scale is local, so the machine appears 50 times larger than the holder's
                // scale in X and Y, with Z unchanged.
                machinePrefab.transform.localScale = new Vector3(50f, 50f, 1f);

                fsm.FsmVariables.GetFsmGameObject("machine").Value = machinePrefab;
                factoryObjects[i].transform.Find("HProgress").gameObject.SetActive(true);
                UnityEngine.Debug.Log(fdata.timer);
                fsm.FsmVariables.GetFsmFloat("timer").Value = fdata.timer;

                fsm.FsmVariables.GetFsmFloat("settings1").Value = fdata.setting1;
                fsm.FsmVariables.GetFsmFloat("settings2").Value = fdata.setting2;
                fsm.FsmVariables.GetFsmFloat("settings3").Value = fdata.setting3;

            }


        }
    }

    /// <summary>
    /// Status 0 stores timer and settings as 0. UpdateFactories reads them only when the status is
    /// nonzero.
    /// </summary>
    public void SaveFactoryData()
    {
        gameDataAll.factoryDataList = new List<FactoryData>();

        for (int i = 0; i < factoryObjects.Count; i++)
        {
            PlayMakerFSM fsm = factoryObjects[i].GetComponents<PlayMakerFSM>()[1];
            FactoryData fdata = new FactoryData();
            fdata.machineStatus = fsm.FsmVariables.GetFsmInt("status").Value;
            if (fdata.machineStatus != 0)
            {
                UnityEngine.Debug.Log(fsm.FsmVariables.GetFsmFloat("timer").Value);
                fdata.timer = fsm.FsmVariables.GetFsmFloat("timer").Value;
                fdata.setting1 = fsm.FsmVariables.GetFsmFloat("settings1").Value;
                fdata.setting2 = fsm.FsmVariables.GetFsmFloat("settings2").Value;
                fdata.setting3 = fsm.FsmVariables.GetFsmFloat("settings3").Value;

            }



            gameDataAll.factoryDataList.Add(fdata);
        }
    }

    public void SaveRecipes()
    {
        // This is a reference assignment, so later edits to the manager's list also change the
        // save data until the next save or load.
        gameDataAll.userRecipes = recipeManager.userRecipeList;
    }

    public void LoadRecipes()
    {
        UnityEngine.Debug.Log(gameDataAll.userRecipes.Count);
        // The loaded list becomes the manager's list directly, with no copy.
        recipeManager.userRecipeList = gameDataAll.userRecipes;
    }

    public void GetAvariableData(string varriableName)
    {
    }

    void OnApplicationQuit()
    {

    }

    /// <summary>
    /// Deserializes the save, writes the four counters into GDE, updates the money label and worker
    /// UI events, and then restores houses, storages, fields, factories and recipes, in that order.
    /// </summary>
    public void LoadAll()
        {
        
        this.gameDataAll = BinarySerializer.Load<GameDataAll>(saveFileName);
        // A missing house list is taken as no usable save. The method returns before initialising
        // GDE or touching the scene.
        if(this.gameDataAll.houseDataList==null)
        {
            return;
        }
        // GDE is initialised before any GDE item object is created below.
        GameDataEditor.GDEDataManager.Init("gde_data");
        UnityEngine.Debug.Log(BinarySerializer.GetFilePath(saveFileName));
        UnityEngine.Debug.Log("Loading Data");
        
        GameDataEditor.GDEGameDataData mdata = new GameDataEditor.GDEGameDataData("money");
        mdata.gameItem = gameDataAll.money;
        GameDataEditor.GDEGameDataData mWdata = new GameDataEditor.GDEGameDataData("maxWorkers");
        mWdata.gameItem = gameDataAll.maxWorkers;
        GameDataEditor.GDEGameDataData wdata = new GameDataEditor.GDEGameDataData("workers");
        wdata.gameItem = gameDataAll.workers;
        GameDataEditor.GDEGameDataData ddata = new GameDataEditor.GDEGameDataData("deployed");
        ddata.gameItem = gameDataAll.deployed;

        moneyText.text = gameDataAll.money + "";
        // The game manager's FSMs are used by position (7th and 6th). These events follow the GDE
        // counter writes.
        gameManager.GetComponents<PlayMakerFSM>()[6].SendEvent("updateOnDeployment");
        gameManager.GetComponents<PlayMakerFSM>()[5].SendEvent("UpdateWorkerUI");
        UpdateHouse();
        UpdateStorages();
        UpdateField();
        UpdateFactories();
        LoadRecipes();

    }


    /// <summary>
    /// Counters are read from GDE first, then each scene section is gathered. The file is written
    /// only once, at the end, after every section has been rebuilt.
    /// </summary>
    public void SaveAll()
    {
        GameDataEditor.GDEGameDataData mdata = new GameDataEditor.GDEGameDataData("money");
        gameDataAll.money = mdata.gameItem;
        GameDataEditor.GDEGameDataData mWdata = new GameDataEditor.GDEGameDataData("maxWorkers");
        gameDataAll.maxWorkers = mWdata.gameItem;
        GameDataEditor.GDEGameDataData wdata = new GameDataEditor.GDEGameDataData("workers");
        gameDataAll.workers = wdata.gameItem;
        GameDataEditor.GDEGameDataData ddata = new GameDataEditor.GDEGameDataData("deployed");
        gameDataAll.deployed = ddata.gameItem;

        SaveHouseData();
        SaveStorageData();
        SaveFieldData();
        SaveFactoryData();
        SaveRecipes();
        BinarySerializer.Save<GameDataAll>(gameDataAll, saveFileName);
    }

    public void DeleteSaveGame()
    {
        BinarySerializer.Delete(saveFileName);
    }

    /// <summary>
    /// Each single-section loader reinitialises GDE and reloads the whole file but applies only one
    /// section. The other sections are replaced in gameDataAll without being pushed to the scene.
    /// </summary>
    public void LoadHouses()
    {
        GameDataEditor.GDEDataManager.Init("gde_data");
        UnityEngine.Debug.Log(BinarySerializer.GetFilePath(saveFileName));
        gameDataAll = BinarySerializer.Load<GameDataAll>(saveFileName);
        UnityEngine.Debug.Log("Loading House Data");
        UpdateHouse();
    }
    public void LoadStorage()
    {
        GameDataEditor.GDEDataManager.Init("gde_data");
        UnityEngine.Debug.Log(BinarySerializer.GetFilePath(saveFileName));
        gameDataAll = BinarySerializer.Load<GameDataAll>(saveFileName);
        UnityEngine.Debug.Log("Loading Storage Data");
        UpdateStorages();
    }
    public void LoadField()
    {
        GameDataEditor.GDEDataManager.Init("gde_data");
        UnityEngine.Debug.Log(BinarySerializer.GetFilePath(saveFileName));
        gameDataAll = BinarySerializer.Load<GameDataAll>(saveFileName);
        UnityEngine.Debug.Log("Loading Field Data");
        UpdateField();
    }

}
/// <summary>
/// One record per save file. The lists stay null until SaveAll fills them, and LoadAll treats a
/// null houseDataList as no data.
/// </summary>
[System.Serializable]
public class GameDataAll
{
    //GameData
    public int money;
    /// <summary>
    /// Together with money, these mirror the GDE items of the same names.
    /// </summary>
    public int maxWorkers;
    public int workers;
    public int deployed;

    //House
    public List<HouseData> houseDataList;

    //Storage
    public List<StorageData> storageDataList;

    //Field
    public List<FieldData> fieldsDataList;

    //Factory
    public List<FactoryData> factoryDataList;

    //House locks
    public List<bool> houseLockedList;

    //Recipes
    public List<RecipeFull> userRecipes;


}
