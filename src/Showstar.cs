/*
 * Shows a star badge for the level selected in a RotorMenu. After the popup delay, and after each
 * item change while enabled, the current item's stats pick a sparkling or transparent star and
 * start the pop-up. Before each change the flag drops, and Update eases the star back to its start
 * point and then hides it and the text.
 */
using System.Collections;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class Showstar : MonoBehaviour
{
    public GameObject StarPrefab;
    public Popup PopUpData;
    public LevelStatsCollection LevelStatsCollection;
    public Text TextComponent;
    /// <summary>
    /// True while the star should be out; Update reads it to pick the direction of movement.
    /// </summary>
    private bool ShowAllStars;

    private GameObject _stars;
    private RotorMenu _rotorMenu;

    private void Awake()
    {
        _stars = Instantiate(StarPrefab, gameObject.transform.position, StarPrefab.transform.rotation);
        _rotorMenu = GetComponent<RotorMenu>();
        _rotorMenu.OnAfterChangeItem += ShowStars;
        _rotorMenu.OnBeforeChangeItem += HideStars;

        TextComponent.enabled = false;
    }

    private void Start()
    {
        StartCoroutine(Wait());
    }

    private IEnumerator Wait()
    {
        var waitObject = new WaitForSeconds(PopUpData.InitialWaitTime);
        yield return waitObject;
        TextComponent.enabled = true;
        var nowItem = _rotorMenu.MenuItems.Current;
        SetLevelInfoFromStats(FindLevel(nowItem));
    }

    private void HideStars(object sender, System.EventArgs e)
    {
        ShowAllStars = false;
    }


    private void ShowStars(object sender, System.EventArgs eventArgs)
    {
        // Stays disabled until LerpOnClick enables it, so menu changes before then show nothing.
        if (!enabled) return;
        SetLevelInfoFromStats(FindLevel(_rotorMenu.MenuItems.Current));
    }

    /// <summary>
    /// The level of a menu item is the stats asset that carries the item's name.
    /// </summary>
    private LevelStats FindLevel(Transform menuItem)
    {
        // Null when no asset has that name.
        return LevelStatsCollection.LevelStats.FirstOrDefault(x => x.name == menuItem.name);
    }


    private void SetLevelInfoFromStats(LevelStats level)
    {
        if (level == null)
        {
            print("Can't find the level.");
            return;
        }

        _stars.SetActive(true);
        TextComponent.enabled = true;
        ShowAllStars = true;

        var starScript = _stars.GetComponent<Star>();

        // Sparkles only when every star of the level is collected.
        if (level.StarsCollected == level.TotalNumberOfStars)
        {
            starScript.ShowSparkle();
        }
        else
        {
            starScript.ShowTransparent();
        }
    }

    public void Update()
    {
        // Once hidden there is nothing to animate; SetLevelInfoFromStats reactivates the star.
        if (_stars.activeSelf == false)
        {
            return;
        }

        if (ShowAllStars)
        {
            // Moves only while farther than PopUpDistance from Target, then holds.
            if (Vector3.Distance(_stars.transform.position, PopUpData.Target) > PopUpData.PopUpDistance)
            {
                _stars.transform.position = Vector3.Lerp(_stars.transform.position, PopUpData.StartPosition.position - PopUpData.Target, Time.deltaTime * PopUpData.LerpSpeed);
            }
        }
        else
        {
            _stars.transform.position = Vector3.Lerp(_stars.transform.position, PopUpData.StartPosition.position, Time.deltaTime * PopUpData.LerpSpeed);

            // Being close enough to the start point counts as hidden.
            if (Vector3.Distance(_stars.transform.position, PopUpData.StartPosition.position) < PopUpData.DistanceToHide)
            {
                _stars.SetActive(false);
                TextComponent.enabled = false;
            }
        }
    }
}
