/*
 * Runs the garage screen for the selected car and keeps all progress in PlayerPrefs. Each of six
 * parts stores a level under a "Car{index}{Part}" key. An upgrade raises that level, redraws the
 * part's markers and price, raises the linked stat keys (RPM, Speed, Power, Handling) through
 * upgradeCar, and refills the stat bars as base fill plus level / 10. Paint ownership for each car
 * is a string of '0' and '1' flags, one per color, which the color methods read and rewrite. The
 * typed number plate is written to every active car: the first one is free, and later ones cost
 * combo points.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CarUpgradation : MonoBehaviour {

    public GameObject TurbinePrice;
    public GameObject TuningPrice;
    public GameObject PistonPrice;
    public GameObject GearboxPrice;
    public GameObject ShocksPrice;
    public GameObject WheelPrice;

    public CarData data;
    /// <summary>
    /// Marker objects for each part. The array length is that part's maximum level, because the
    /// upgrade methods stop once the stored level reaches it.
    /// </summary>
    public GameObject[] turbineLevels;
    public GameObject[] tuningLevels;
    public GameObject[] pistonLevels;
    public GameObject[] gearboxLevels;
    public GameObject[] shocksLevels;
    public GameObject[] wheelLevels;

    /// <summary>
    /// Each stat has a pair of bars: the *Slider image shows the car's base fill, and the *Upgrade
    /// image shows that base plus the stored stat level / 10.
    /// </summary>
    public Image RPMSlider;
    public Image RPMUpgrade;
    public Image speedSlider;
    public Image SpeedUpgrade;
    public Image powerSlider;
    public Image powerUpgrade;
    public Image handlingSlider;
    public Image handlingUpgrade;
    public GameObject error;
    public GameObject NoPlateBuyPanal;
    public GameObject ColorBuyBtn;
    public InputField inputfieldname;
    public Text input_;

    /// <summary>
    /// Labels toggled by check: entry i is shown while color i is not owned.
    /// </summary>
    public GameObject[] carColorText1;
    /// <summary>
    /// Assigned in Start, so it stays null until this component has started.
    /// </summary>
    public static CarUpgradation instance;

    // Use this for initialization

    void Start() {
        instance = this;
        // The flag is removed before the check below, so every Start sets it back to 1 and the
        // next plate set goes through firstNoPlate without a charge.
        PlayerPrefs.DeleteKey("FristTimeNoSet");
        //set game for the first time
        if (!PlayerPrefs.HasKey("CarColor0")) {
            // Runs only when CarColor0 is absent. It writes the keys CarColor0 through
            // CarColor{cars.Length}, which is Length + 1 keys, and each gets a string where only
            // the first flag is '1'.
            for (int j = 0; j <= MenuScript.instance.cars.Length; j++) {
                PlayerPrefs.SetString("CarColor" + j, "100000");
               
            }
        }

        //color first set
        if (!PlayerPrefs.HasKey("FristTimeNoSet"))
        {
            PlayerPrefs.SetInt("FristTimeNoSet", 1);
        }

       
    }
    /// <summary>
    /// Reads the flag string of the car at MenuScript.carcounter + 1. The string must have at least
    /// carColorText1.Length characters or the indexing throws, so the six-character default allows
    /// at most six labels.
    /// </summary>
    public void check() { 
         
        int _car = (MenuScript.carcounter + 1);
        currentColorStatus = PlayerPrefs.GetString("CarColor" + _car);
        colorCharValue = currentColorStatus.ToCharArray();
        for (int i = 0; i < carColorText1.Length; i++)
        {
            if (colorCharValue[i] != '1')
            {
                carColorText1[i].gameObject.SetActive(true);
            }
            else
            {
                carColorText1[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Redraws the markers and prices of all six parts from their stored levels. A part that was
    /// never upgraded reads as 0, because GetInt returns 0 for a missing key.
    /// </summary>
    public void setUpgradationLevel(CarData data) {
        setUpgradeLevelUI(turbineLevels, PlayerPrefs.GetInt("Car" + data.carPlayerPrefIndex + "Turbine"), TurbinePrice);
        setUpgradeLevelUI(tuningLevels, PlayerPrefs.GetInt("Car" + data.carPlayerPrefIndex + "Tuning"), TuningPrice);
        setUpgradeLevelUI(pistonLevels, PlayerPrefs.GetInt("Car" + data.carPlayerPrefIndex + "Piston"), PistonPrice);
        setUpgradeLevelUI(gearboxLevels, PlayerPrefs.GetInt("Car" + data.carPlayerPrefIndex + "GearBox"), GearboxPrice);
        setUpgradeLevelUI(shocksLevels, PlayerPrefs.GetInt("Car" + data.carPlayerPrefIndex + "Shocks"), ShocksPrice);
        setUpgradeLevelUI(wheelLevels, PlayerPrefs.GetInt("Car" + data.carPlayerPrefIndex + "Wheel"), WheelPrice);
    }
    /// <summary>
    /// Free plate path: writes the typed text onto every active car, marks the plate as owned under
    /// Noplate and stores the text under ChangeNo. It then sets the flag to 2, so the next change
    /// goes through the paid path, and clears the input.
    /// </summary>
    private void firstNoPlate()
    {
  for (var i = 0; i < MenuScript.instance.cars.Length; i++)
        {
            if (MenuScript.instance.cars[i].activeInHierarchy)
            {
                int carIndex = MenuScript.instance.cars[i].GetComponent<CarStats>().data.carPlayerPrefIndex;
                PlayerPrefs.SetInt("Noplate" + carIndex, 1);
                PlayerPrefs.SetString("ChangeNo" + carIndex, input_.text);

                MenuScript.instance.cars[i].GetComponent<CarStats>().BackNo.text = input_.text;
                MenuScript.instance.cars[i].GetComponent<CarStats>().text_.text = input_.text;

               
            }

        }
                PlayerPrefs.SetInt("FristTimeNoSet", 2);
        inputfieldname.text = "";
    }

    public void NoPlateCar() {
        
        // The balance must be above 5, so 6 is the minimum. For example, 6 leaves 1, while 5 shows
        // the error and changes nothing.
        if (PlayerPrefs.GetInt("combo") > 5)
        {
            PlayerPrefs.SetInt("combo", PlayerPrefs.GetInt("combo") - 5);
            for (var i = 0; i < MenuScript.instance.cars.Length; i++)
            {
                if (MenuScript.instance.cars[i].activeInHierarchy)
                {
                    int carIndex = MenuScript.instance.cars[i].GetComponent<CarStats>().data.carPlayerPrefIndex;
                    PlayerPrefs.SetInt("Noplate" + carIndex, 1);
                    PlayerPrefs.SetString("ChangeNo" + carIndex, input_.text);

                    MenuScript.instance.cars[i].GetComponent<CarStats>().BackNo.text = input_.text;
                    MenuScript.instance.cars[i].GetComponent<CarStats>().text_.text = input_.text;
                }

            }
            inputfieldname.text = "";
        }
        else { StartCoroutine(showErrorMessage()); }
        // The buy panel closes whether or not the purchase went through.
        NoPlateBuyPanal.SetActive(false);
       
    }
    public void NoPlateBuy()
    {
        
        // Empty input does nothing: no panel opens and nothing is charged.
        if (input_.text != "")
        {
            // A value of 1 means the free first plate is still available. firstNoPlate sets 2, so
            // later changes go through the paid panel.
            if (PlayerPrefs.GetInt("FristTimeNoSet") != 1)
            {
                NoPlateBuyPanal.SetActive(true);
            }
            else {
                firstNoPlate();
            }
        }
        
    }

    private void changeCarNO(CarData data)
    {
        print(" car" + PlayerPrefs.GetInt("Car" + data.carPlayerPrefIndex));
    }

    /// <summary>
    /// Turns on the first currentValue markers. The price text shows getupgradePrice(currentValue),
    /// so level 2 shows 600. The table has six entries, so a currentValue above 5 throws. At level
    /// 0 the text shows the first price.
    /// </summary>
    private void setUpgradeLevelUI(GameObject[] levels, int currentValue, GameObject Price) {

        // At level 0 no marker is active, so the loop never writes the price and this branch
        // supplies it.
        if (currentValue == 0) {
            Price.GetComponent<Text>().text = getupgradePrice(currentValue).ToString();
        }
        for (var i = 0; i < levels.Length; i++)
        {
            if (i < currentValue)
            {
                levels[i].SetActive(true);
                // Every active marker writes the same value, getupgradePrice(currentValue). This
                // check only skips the write on the last marker.
                if (i != levels.Length - 1) {
                    Price.GetComponent<Text>().text = getupgradePrice(currentValue).ToString();
                }
            }
            else
            {
                levels[i].SetActive(false);
            }
        }

    }
    /// <summary>
    /// index selects the car's base fills from the five-entry tables, so only 0 to 4 work. Example:
    /// index 0 with a stored RPM level of 3 gives a base of 0.4 and an upgrade bar of 0.4 + 0.3 =
    /// 0.7.
    /// </summary>
    private void setSliders(int index, CarData data) {

        RPMSlider.fillAmount = getRPMBaseFill(index);
        powerSlider.fillAmount = getPowerBaseFill(index);
        speedSlider.fillAmount = getAccBaseFill(index);
        handlingSlider.fillAmount = getHandlingBaseFill(index);

        RPMUpgrade.fillAmount = PlayerPrefs.GetInt("Car" + data.carPlayerPrefIndex + "RPM") / 10f + RPMSlider.fillAmount;
        SpeedUpgrade.fillAmount = PlayerPrefs.GetInt("Car" + data.carPlayerPrefIndex + "Speed") / 10f + speedSlider.fillAmount;
        powerUpgrade.fillAmount = PlayerPrefs.GetInt("Car" + data.carPlayerPrefIndex + "Power") / 10f + powerSlider.fillAmount;
        handlingUpgrade.fillAmount = PlayerPrefs.GetInt("Car" + data.carPlayerPrefIndex + "Handling") / 10f + handlingSlider.fillAmount;
    }
    /// <summary>
    /// Reuses the base fills already on the *Slider images, so setSliders must have run for the
    /// same car first. Otherwise this car's levels are added to another car's base.
    /// </summary>
    private void setSlidersUpgrade(CarData data)
    {


        RPMUpgrade.fillAmount = PlayerPrefs.GetInt("Car" + data.carPlayerPrefIndex + "RPM") / 10f + RPMSlider.fillAmount;
        SpeedUpgrade.fillAmount = PlayerPrefs.GetInt("Car" + data.carPlayerPrefIndex + "Speed") / 10f + speedSlider.fillAmount;
        powerUpgrade.fillAmount = PlayerPrefs.GetInt("Car" + data.carPlayerPrefIndex + "Power") / 10f + powerSlider.fillAmount;
        handlingUpgrade.fillAmount = PlayerPrefs.GetInt("Car" + data.carPlayerPrefIndex + "Handling") / 10f + handlingSlider.fillAmount;
    }

    /// <summary>
    /// The last two entries are equal, so levels 4 and 5 both show 1000.
    /// </summary>
    private int getupgradePrice(int index)
    {

        return new int[6] { 200, 400, 600, 800, 1000,1000 }[index];
    }

    /// <summary>
    /// Base fills indexed by car. All four tables have five entries.
    /// </summary>
    private float getRPMBaseFill(int index)
    {

        return new float[5] { 0.4f, 0.5f, 0.5f, 0.6f, 0.5f }[index];
    }

    private float getAccBaseFill(int index)
    {

        return new float[5] { 0.3f, 0.4f, 0.5f, 0.5f, 0.5f }[index];
    }

    private float getPowerBaseFill(int index)
    {

        return new float[5] { 0.2f, 0.2f, 0.3f, 0.3f, 0.4f }[index];
    }
    private float getHandlingBaseFill(int index)
    {

        return new float[5] { 0.3f, 0.4f, 0.3f, 0.5f, 0.4f }[index];
    }


    /// <summary>
    /// Each linked stat rises by at most one per call, and only while it is below the part's new
    /// level, so a stat never passes the highest level among its parts. Example: turbine to 1 sets
    /// RPM and Speed to 1; tuning to 1 then leaves Speed at 1, and tuning to 2 makes it 2. Values
    /// of currentUpgrade other than 0 to 5 change nothing.
    /// </summary>
    private void upgradeCar(int currentUpgrade, int currentLevel, int carIndex) {

        switch (currentUpgrade) {
            case 0:
                //RPM, Speed
                if (PlayerPrefs.GetInt("Car" + carIndex + "RPM") < currentLevel)
                {
                    PlayerPrefs.SetInt("Car" + carIndex + "RPM", PlayerPrefs.GetInt("Car" + carIndex + "RPM") + 1);
                }
                if (PlayerPrefs.GetInt("Car" + carIndex + "Speed") < currentLevel)
                {
                    PlayerPrefs.SetInt("Car" + carIndex + "Speed", PlayerPrefs.GetInt("Car" + carIndex + "Speed") + 1);
                }
                break;
            case 1:
                //Speed
                if (PlayerPrefs.GetInt("Car" + carIndex + "Speed") < currentLevel)
                {
                    PlayerPrefs.SetInt("Car" + carIndex + "Speed", PlayerPrefs.GetInt("Car" + carIndex + "Speed") + 1);
                }
                break;
            case 2:
                //RPM, Speed, Power
                if (PlayerPrefs.GetInt("Car" + carIndex + "RPM") < currentLevel)
                {
                    PlayerPrefs.SetInt("Car" + carIndex + "RPM", PlayerPrefs.GetInt("Car" + carIndex + "RPM") + 1);
                }
                if (PlayerPrefs.GetInt("Car" + carIndex + "Speed") < currentLevel)
                {
                    PlayerPrefs.SetInt("Car" + carIndex + "Speed", PlayerPrefs.GetInt("Car" + carIndex + "Speed") + 1);
                }
                if (PlayerPrefs.GetInt("Car" + carIndex + "Power") < currentLevel)
                {
                    PlayerPrefs.SetInt("Car" + carIndex + "Power", PlayerPrefs.GetInt("Car" + carIndex + "Power") + 1);
                }
                break;
            case 3:
                //RPM,Power
                if (PlayerPrefs.GetInt("Car" + carIndex + "RPM") < currentLevel)
                {
                    PlayerPrefs.SetInt("Car" + carIndex + "RPM", PlayerPrefs.GetInt("Car" + carIndex + "RPM") + 1);
                }
                if (PlayerPrefs.GetInt("Car" + carIndex + "Power") < currentLevel)
                {
                    PlayerPrefs.SetInt("Car" + carIndex + "Power", PlayerPrefs.GetInt("Car" + carIndex + "Power") + 1);
                }
                break;
            case 4:
                //Speed,Handling
                if (PlayerPrefs.GetInt("Car" + carIndex + "Speed") < currentLevel)
                {
                    PlayerPrefs.SetInt("Car" + carIndex + "Speed", PlayerPrefs.GetInt("Car" + carIndex + "Speed") + 1);
                }
                if (PlayerPrefs.GetInt("Car" + carIndex + "Handling") < currentLevel)
                {
                    PlayerPrefs.SetInt("Car" + carIndex + "Handling", PlayerPrefs.GetInt("Car" + carIndex + "Handling") + 1);
                }
                break;
            case 5:
                //Handling
                if (PlayerPrefs.GetInt("Car" + carIndex + "Handling") < currentLevel)
                {
                    PlayerPrefs.SetInt("Car" + carIndex + "Handling", PlayerPrefs.GetInt("Car" + carIndex + "Handling") + 1);
                }
                break;
        }
    }

    /// <summary>
    /// Order matters: setSliders writes the base fills that later setSlidersUpgrade calls read.
    /// </summary>
    public void setCurrentUpgradeUI(CarData data,int  carCount) {
        setUpgradationLevel(data);
        setSliders(carCount, data);
    }

    /// <summary>
    /// Does nothing once the stored level equals turbineLevels.Length. Otherwise it saves the new
    /// level, redraws the markers and price, raises the linked stats, then refreshes the bars. The
    /// other five part methods follow the same steps with their own key and upgrade number.
    /// </summary>
    public void turbineUpgradation(CarData data) {

        int index = data.carPlayerPrefIndex;
        int Level = PlayerPrefs.GetInt("Car" + index + "Turbine");

        if (Level < turbineLevels.Length)
        {
            Level++;
            PlayerPrefs.SetInt("Car" + index + "Turbine", Level);
            setUpgradeLevelUI(turbineLevels, Level, TurbinePrice);
            upgradeCar(0, Level, data.carPlayerPrefIndex);
            setSlidersUpgrade(data);
           
           
        }
    } 

    public void tuningUpgradation(CarData data) {
        int index = data.carPlayerPrefIndex;
        int Level = PlayerPrefs.GetInt("Car" + index + "Tuning");

        if (Level < tuningLevels.Length)
        {
            Level++;
            PlayerPrefs.SetInt("Car" + index + "Tuning", Level);
            setUpgradeLevelUI(tuningLevels, Level, TuningPrice);
            upgradeCar(1, Level, data.carPlayerPrefIndex);
            setSlidersUpgrade(data);
            
        }
    }

    public void pistonsUpgradation(CarData data) {
        int index = data.carPlayerPrefIndex;
        int Level = PlayerPrefs.GetInt("Car" + index + "Piston");
        // Logs the level before it is incremented.
        print(" pistonsUpgradation" + Level);
        

        if (Level < pistonLevels.Length)
        {
            Level++;
            PlayerPrefs.SetInt("Car" + index + "Piston", Level);
            setUpgradeLevelUI(pistonLevels, Level, PistonPrice);
            upgradeCar(2, Level, data.carPlayerPrefIndex);
            setSlidersUpgrade(data);
            
        }
    }
    public void gearboxUpgradation(CarData data) {
        int index = data.carPlayerPrefIndex;
        int Level = PlayerPrefs.GetInt("Car" + index + "GearBox");

        if (Level < gearboxLevels.Length)
        {
            Level++;
            PlayerPrefs.SetInt("Car" + index + "GearBox", Level);
            setUpgradeLevelUI(gearboxLevels, Level, GearboxPrice);
            upgradeCar(3, Level, data.carPlayerPrefIndex);
            setSlidersUpgrade(data);
          
        }
    }
    public void shocksUpgradation(CarData data) {
        int index = data.carPlayerPrefIndex;
        int Level = PlayerPrefs.GetInt("Car" + index + "Shocks");

        if (Level < shocksLevels.Length)
        {
            Level++;
            PlayerPrefs.SetInt("Car" + index + "Shocks", Level);
            setUpgradeLevelUI(shocksLevels, Level, ShocksPrice);
            upgradeCar(4, Level, data.carPlayerPrefIndex);
            setSlidersUpgrade(data);
        }
    }
    public void wheelsUpgradation(CarData data) {
        int index = data.carPlayerPrefIndex;
        int Level = PlayerPrefs.GetInt("Car" + index + "Wheel");

        if (Level < wheelLevels.Length)
        {
            Level++;
            PlayerPrefs.SetInt("Car" + index + "Wheel", Level);
            setUpgradeLevelUI(wheelLevels, Level, WheelPrice);
            upgradeCar(5, Level, data.carPlayerPrefIndex);
            setSlidersUpgrade(data);
        }
    }

    /// <summary>
    /// Shows the error object for two seconds of scaled time, then hides it.
    /// </summary>
    private IEnumerator showErrorMessage()
    {
        error.SetActive(true);
        yield return new WaitForSeconds(2);
        error.SetActive(false);
    }

    /// <summary>
    /// Valid indices are 0 to 5, and index 0 costs 0.
    /// </summary>
    private int getColorPrice(int index)
    {
        return new int[6] { 0, 400, 600, 800, 1000, 1200 }[index];
    }

    /// <summary>
    /// Copies the car's palette into the swatch images, so data.colors needs at least colors.Length
    /// entries. It then selects swatch 0 and paints the body with color 0.
    /// </summary>
    public void setCurrentCarColorUI(CarData data) {
        for (var i = 0; i < colors.Length; i++)
        {

            colors[i].color = data.colors[i];
          

        }
        setSelectedColorBoundary(0);
        changeCarColor(0, data);
    }

    /// <summary>
    /// Each swatch's first child is its selection marker. All markers are hidden first, so only the
    /// chosen one stays on.
    /// </summary>
    private void setSelectedColorBoundary(int index) {
        for (var i = 0; i < colors.Length; i++)
        {
            colors[i].gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }

        colors[index].gameObject.transform.GetChild(0).gameObject.SetActive(true);
    }

    /// <summary>
    /// Changes the material color only; nothing is saved.
    /// </summary>
    public void changeCarColor(int colorNumber, CarData data) {
        data.bodyMat.color = data.colors[colorNumber];
    }

    public Image[] colors;

    /// <summary>
    /// colorIndex is 1-based: the flag for color n is at position n - 1. Example: buying color 3 on
    /// "100000" gives "101000". The method also stores colorIdex and CarIdex, then paints, selects
    /// and refreshes the labels through check. A color already owned is only painted and selected.
    /// </summary>
    public void purchaseColor(int colorIndex, CarData data,int carcounter) {

        currentColorStatus = PlayerPrefs.GetString("CarColor" + data.carPlayerPrefIndex);
        colorCharValue = currentColorStatus.ToCharArray();
        if (colorCharValue[colorIndex-1] != '1')
        {
            PlayerPrefs.SetInt("colorIdex", colorIndex);
            PlayerPrefs.SetInt("CarIdex", carcounter );
            colorCharValue[colorIndex - 1] = '1';


            currentColorValue = new string(colorCharValue);
            PlayerPrefs.SetString("CarColor" + data.carPlayerPrefIndex, currentColorValue);

            changeCarColor(colorIndex-1, data);
            setSelectedColorBoundary(colorIndex-1);
            check();
        }
        else
        {

            changeCarColor(colorIndex-1, data);
            setSelectedColorBoundary(colorIndex-1);

        }


    }
    /// <summary>
    /// Scratch state shared by check, purchaseColor and ClickColor. Each of them reloads it from
    /// PlayerPrefs before reading it.
    /// </summary>
    public char[] colorCharValue;
    public string currentColorStatus;
    public string currentColorValue;
    /// <summary>
    /// Previews the color whether or not it is owned, and shows the buy button only while its flag
    /// is not '1'. Nothing is written to PlayerPrefs.
    /// </summary>
    public void ClickColor(int colorIndex, CarData data)
    {

        currentColorStatus = PlayerPrefs.GetString("CarColor" + data.carPlayerPrefIndex);
        colorCharValue = currentColorStatus.ToCharArray();
        if (colorCharValue[colorIndex - 1] != '1')
        {
            ColorBuyBtn.SetActive(true);
        }
        else {
            ColorBuyBtn.SetActive(false);
        }
        currentColorStatus = PlayerPrefs.GetString("CarColor" + data.carPlayerPrefIndex);
        changeCarColor(colorIndex - 1, data);
        setSelectedColorBoundary(colorIndex - 1);

    }
}
