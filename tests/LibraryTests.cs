/*
 * Tests two helpers on their own: Color255, which scales 0–255 channels into Unity's 0–1 range,
 * and a ranged weapon's toss, which lands some distance from where it starts and is then
 * destroyed.
 */
using UnityEngine;
using Xunit;

public class LibraryTests
{
    [Fact]
    public void Color255ScalesEachChannelTo0To1AndIsOpaqueByDefault()
    {
        // 127.5 / 255 gives 0.5. Alpha defaults to 255, which gives 1.
        var tempColor = new Color255(255f, 127.5f, 0f).ToColor();
        Assert.Equal((1f, 0.5f, 0f, 1f), (tempColor.r, tempColor.g, tempColor.b, tempColor.a));
        // 51 / 255 gives 0.2, compared to five decimal places.
        Assert.Equal(0.2f, new Color255(0f, 0f, 0f, 51f).ToColor().a, 5);
    }

    [Fact]
    public void RangedWeaponTossLandsItsRangeAheadOnTheGroundAndIsDestroyed()
    {
        Play.ToBattle("hacker", "tiki");
        var tempItem = Object.Instantiate(Play.C1.GameObjectLibrary.GetByName("item_ranged_weapon"));
        tempItem.transform.position = new Vector3(1f, 2f);
        // Starting from x 1, the toss lands at 1 - 2.5 = -1.5 on y 0. The item still exists after
        // 0.6 s and reads false by 0.7 s.
        tempItem.GetComponent<RangedWeaponAttack>().Toss(Vector3.zero, -1, 2.5f);
        Host.Run(0.6f);
        Assert.True(tempItem);
        Host.Run(0.1f);
        Assert.False(tempItem);
        // A destroyed object compares false, yet its transform can still be read.
        Assert.Equal((-1.5f, 0f), (tempItem.transform.position.x, tempItem.transform.position.y));
    }
}
