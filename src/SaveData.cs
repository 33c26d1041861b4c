/// <summary>
/// A house's saved state.
/// </summary>
[System.Serializable]
public class HouseData
{
    public int status;
    public int facilityId;
}

/// <summary>
/// A storage's saved state; the leaf amounts are kept only for status 1.
/// </summary>
[System.Serializable]
public class StorageData
{
    public int status;
    public int iD;
    public float capacity;
    public int[] leafAmountKgs;
    public int totalKgs;
}

/// <summary>
/// A field's saved state: its own values, and those of its farm container's three FSMs.
/// </summary>
[System.Serializable]
public class FieldData
{
    public int iD;
    public int status;
    public int ageInDays;
    public bool ready;

    //Farm container: soil and plant values
    public float pH;
    public float npk;
    public float org;
    public float tex;
    public float drain;
    public float depth;
    public float altitude;
    public float yield;
    public int landAltitude;
    public float rooting;
    public float quality;
    public string plantCloneGDEId;
    public string landGDEId;
    public int ageInDayFarm;
    public bool pluckingAgeReached;
    public float restSlider;
    public bool hasStorage;
    public int storageId;

    //Plant count
    public bool pluckingOrdered;
    public int ageInDaysAC;

    //Growth
    public float babyCounter;
    public bool babyFlag;
}

/// <summary>
/// A factory's saved state; timer and settings are kept only for an installed machine.
/// </summary>
[System.Serializable]
public class FactoryData
{
    public int machineStatus;
    public float timer;
    public float setting1;
    public float setting2;
    public float setting3;
}
