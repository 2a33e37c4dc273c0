/// <summary>
/// 挂点类型
/// </summary>
public enum CommonSlot
{
    None = 0,
    bodyCenter = 1,
    bodyTop = 2,
    bodyFoot = 3,
    bodyWeapon = 5,
    bodyWaistF = 6,
    bodyWaistB = 7,
    bodyBack = 10,
    Grenades = 8,
    MainGunR = 9,
    MainGunL = 11,
    MainGunL1 = 12,
    BodyGun1 = 14,
    BodyGun2 = 15,
    BodyGun3 = 16,
    BodyGun4 = 17,
    Muzzle_Sword = 25,
    LeftHand = 26,
    RightHand = 27,
    AimRoot = 28,
    CheckEnemyRoot = 29,
    GunDecorateBack = 30,
}
