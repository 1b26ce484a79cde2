/*
 * AddStar finds the first particle system under the player tagged with ParticleSystemName, caps
 * its particle count at the stars collected so far and plays it.
 */
using System.Linq;
using UnityEngine;

[CreateAssetMenu(menuName = "Pickup/Add star on pickup")]
public class StarPickupManager : ScriptableObject
{
    public string ParticleSystemName;
    public GameObject ParticleSystemPrefab;
    public LevelStats LevelStats;

    public void AddStar(GameObject playerObject)
    {

        var effect = playerObject.GetComponentsInChildren<ParticleSystem>().First(x => x.CompareTag(ParticleSystemName));
        effect.maxParticles = LevelStats.StarsCollected;
        effect.Play();
    }

}
