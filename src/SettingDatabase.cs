/*
 * Asset of shared game settings; MobileController copies isMobilePlatform into
 * CarController.isMobile.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "CarController/GameData")]
public class SettingDatabase : ScriptableObject
{
    

    //player control
    public bool isMobilePlatform;

    //objects references
    public ParticleSystem contactParticles;
}
