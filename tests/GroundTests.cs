/*
 * Checks the vertical Parallax background, the QuaternionExtension blends, the ScaleDownC burst
 * and the AB-test option item. Parallax cases move the camera, run a frame, then compare tile
 * positions to see which copy was moved past the others. The quaternion case is pure arithmetic
 * with no scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GroundTests : SceneTest
{
    [Fact]
    public void ParallaxFollowsTheCameraAndRecyclesTilesBothWays()
    {
        Play();
        Transform camera = Find<Camera>().transform;
        Transform layer = Find<Parallax>().transform;
        // Camera at y 10 puts the layer at y 5, so the layer follows at half the camera's height.
        camera.position = new Vector3(0f, 10f, 0f);
        EngineHost.RunFrames(1);
        Assert.Equal(5f, layer.position.y, 3);

        // Tiles: the source batch in the middle, copies 22 below and above (the height 20 and the
        // gap 2).
        Transform[] tiles = layer.Cast<Transform>().ToArray();
        // Child order is the source batch first, then the copy below, then the copy above.
        Transform middle = tiles[0], below = tiles[1], above = tiles[2];
        Assert.Equal(-22f, below.position.y - middle.position.y, 3);
        Assert.Equal(22f, above.position.y - middle.position.y, 3);

        // At camera y 40 the lower copy has been moved to the top, now 22 above the former upper
        // copy.
        camera.position = new Vector3(0f, 40f, 0f);
        EngineHost.RunFrames(1);
        Assert.Equal(22f, below.position.y - above.position.y, 3);

        // Back at zero, the lower copy is 22 under the middle again, so recycling also runs
        // downward.
        camera.position = Vector3.zero;
        EngineHost.RunFrames(1);
        Assert.Equal(-22f, below.position.y - middle.position.y, 3);
    }

    [Fact]
    public void ParallaxMeasuresABatchAwayFromZeroAndOffCentreFromItsChildren()
    {
        GameScene scene = new GameScene();
        Transform camera = scene.Add<Camera>("Main Camera").transform;
        // The batch sits at local y 100 with tiles at 0, 10 and 20, giving a span of 20; with the
        // offset 2 the copies are placed 22 apart.
        Parallax layer = scene.Add<Parallax>("Background", background =>
        {
            GameObject batch = new GameObject("Tiles");
            batch.transform.SetParent(background.transform, false);
            batch.transform.localPosition = new Vector3(0f, 100f, 0f);
            for (int i = 0; i < 3; i++)
            {
                GameObject tile = new GameObject("Tile" + i);
                tile.transform.SetParent(batch.transform, false);
                tile.transform.localPosition = new Vector3(0f, 10f * i, 0f);
            }
            GameScene.Set(background, "m_reciclingBatch", batch);
            GameScene.Set(background, "m_batchOffset", 2f);
        });
        scene.Play();
        Transform[] tiles = layer.transform.Cast<Transform>().ToArray();
        // The copies land at world -22 and 22 even though the batch itself is 100 up.
        Assert.Equal(-22f, tiles[1].position.y, 3);
        Assert.Equal(22f, tiles[2].position.y, 3);

        // The tile spans 0 to 20 above its anchor, so the camera 5 below it is past its lower edge.
        camera.position = new Vector3(0f, -5f, 0f);
        EngineHost.RunFrames(1);
        // The top copy moves to -44, one step of 22 below the lower copy at -22.
        Assert.Equal(-44f, tiles[2].position.y, 3);
    }

    [Fact]
    public void QuaternionBlendsTakeTheShortOrTheLongWay()
    {
        Quaternion p = Quaternion.identity;
        // The dot product of p and q is -0.7071, so the short and long paths differ. The plain
        // average gives z -0.3536 and w (1 - 0.7071) / 2 = 0.1464, which is the long lerp; the
        // short lerp instead gives w -0.8536. Neither lerp result has unit length.
        Quaternion q = new Quaternion(0f, 0f, -0.7071068f, -0.7071068f);

        Quaternion shortLerp = QuaternionExtension.Lerp(p, q, 0.5f, true);
        Quaternion longLerp = QuaternionExtension.Lerp(p, q, 0.5f, false);
        Assert.Equal(-0.3535534f, shortLerp.z, 5);
        Assert.Equal(-0.8535534f, shortLerp.w, 5);
        Assert.Equal(0.1464466f, longLerp.w, 5);

        // Slerp results are unit length: the short way is half a 90-degree turn (0.9239 is cos
        // 22.5°), the long way half of 270 degrees, giving w 0.3827.
        Quaternion shortSlerp = QuaternionExtension.Slerp(p, q, 0.5f, true);
        Quaternion longSlerp = QuaternionExtension.Slerp(p, q, 0.5f, false);
        Assert.Equal(-0.3826834f, shortSlerp.z, 5);
        Assert.Equal(-0.9238795f, shortSlerp.w, 5);
        Assert.Equal(-0.9238795f, longSlerp.z, 5);
        Assert.Equal(0.3826834f, longSlerp.w, 5);
        // Identical inputs still return w 1, covering a zero angle between them.
        Assert.Equal(1f, QuaternionExtension.Slerp(p, p, 0.5f, true).w, 5);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ScaleDownShrinksFadesInAndThenShowsItsEffect(bool isFish)
    {
        // After half a second the burst's scale is between 1.4 and 1.55, its alpha near one half
        // and its effect still hidden; by 1.1 s the scale is at most 1 and the effect shows only
        // when isFish is false.
        Play();
        ScaleDownC burst = Find<ScaleDownC>();
        burst.isFish = isFish;
        EngineHost.RunSeconds(0.5f);
        Assert.InRange(burst.transform.localScale.x, 1.4f, 1.55f);
        Assert.InRange(burst.GetComponent<Image>().color.a, 0.45f, 0.6f);
        Assert.False(burst.VFX.activeSelf);

        EngineHost.RunSeconds(0.6f);
        Assert.True(burst.transform.localScale.x <= 1f);
        Assert.Equal(!isFish, burst.VFX.activeSelf);
    }

    [Fact]
    public void AbTestOptionReportsItsCodeThenTurnsGreen()
    {
        GameScene scene = new GameScene();
        ABTestOptionItem item = scene.Add<ABTestOptionItem>("Option");
        scene.Play();
        Image background = Child<Image>(item);
        string selected = null;
        Color colorAtCallback = Color.green;

        // The callback records the background colour at call time, showing the code is reported
        // while still white and the green is applied afterwards.
        item.Initialise("B", code => { selected = code; colorAtCallback = background.color; });
        Assert.Equal("B", Child<Text>(item).text);
        item.OnSelected();
        Assert.Equal("B", selected);
        Assert.Equal(Color.white, colorAtCallback);
        Assert.Equal(Color.green, background.color);

        // Deselect returns the background to white.
        item.Deselect();
        Assert.Equal(Color.white, background.color);
    }
}
