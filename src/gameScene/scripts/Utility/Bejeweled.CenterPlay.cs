/*
 * For one cell, CenterPlay reads the flags DiamondCore packed into m[i, j] and starts every effect
 * they ask for. Each block is tested on its own, so a single call can shrink a cell, explode it
 * and show a score. Fire and thunder effects take their ExplodeCtrl delay from the cell's
 * interlink order. SetInterlinkExplode sets type 0 on each effect whose kind recurs later in the
 * chain. FirePlaying and ThunderPlaying, raised here, are among the flags Host.BoardIdle waits on.
 */
using UnityEngine;

public partial class Bejeweled : MonoBehaviour
{
    /// <summary>
    /// One step per link: an explosion of order 2 starts 0.6 s in.
    /// </summary>
    private const float interlinkDelayTime = 0.3f;//连锁爆炸每一级的延迟

    //根据m数组的中心码播放收缩、火焰、雷电、五角星、消除和挑战分数
    void CenterPlay(int i, int j)
    {
        Vector3 position = new Vector3(j * 4, -i * 4, 0);

        //收缩到中心，留在中心等待消除，不再返回原位
        if ((m[i, j] & DiamondCore.SHRINKMEMBER) == DiamondCore.SHRINKMEMBER)
        {
            ShrinkMember(i, j);
            NoNeedReturnPosition = true;
        }
        //火焰爆炸
        if ((m[i, j] & DiamondCore.FIRECENTER) == DiamondCore.FIRECENTER)
        {
            GameObject fire = (GameObject)Instantiate(FlamegemExplodePrefab[2], new Vector3(j * 4, -i * 4, fireDepth), Quaternion.identity);
            SetInterlinkExplode(fire, i, j, DiamondCore.FIRECENTER);
            FirePlaying = true;
        }
        //雷电，横竖两道光束
        if ((m[i, j] & DiamondCore.THUNDERCENTER) == DiamondCore.THUNDERCENTER)
        {
            GameObject line = (GameObject)Instantiate(CrossgemExplodePrefab[1], new Vector3(columnCenter, -i * 4, thunderDepth), Quaternion.identity);
            // The row beam sits at columnCenter on the cell's row, and the column beam at
            // lineCenter on its column.
            GameObject column = (GameObject)Instantiate(CrossgemExplodePrefab[2], new Vector3(j * 4, lineCenter, thunderDepth), Quaternion.identity);
            SetInterlinkExplode(line, i, j, DiamondCore.THUNDERCENTER);
            SetInterlinkExplode(column, i, j, DiamondCore.THUNDERCENTER);
            ThunderPlaying = true;
        }
        //五角星，0号为中心，其余为同形状的目标，由HaveSuperEnergy画光束
        if ((m[i, j] & DiamondCore.SUPERENERGYCENTER) == DiamondCore.SUPERENERGYCENTER &&
            superEnergyArray != null && superEnergyCount != null)
        {
            long shape = m[i, j] & DiamondCore.GETSHAPE;
            if (shape >= 1 && shape <= superEnergyCount.Length)
            {
                // Shape 3 fills row 2 of the arrays: slot 0 holds the centre, then the other
                // targets of that shape follow in row-major board order.
                int index = (int)shape - 1;
                superEnergyArray[index, 0] = position;
                superEnergyCount[index] = 1;
                for (int x = 0; x < lineNum; x++)
                {
                    for (int y = 0; y < columnNum; y++)
                    {
                        if ((m[x, y] & DiamondCore.WILLSUPERENERGY) == DiamondCore.WILLSUPERENERGY &&
                            (m[x, y] & DiamondCore.GETSHAPE) == shape && (x != i || y != j))
                        {
                            superEnergyArray[index, superEnergyCount[index]] = new Vector3(y * 4, -x * 4, 0);
                            superEnergyCount[index]++;
                        }
                    }
                }
                //没有目标就不画，否则SuperEnergyPlaying无人解除
                if (superEnergyCount[index] > 1)
                {
                    haveSuperEnergy = true;
                }
                else
                {
                    superEnergyCount[index] = 0;
                }
            }
        }
        //普通三消和被火焰、雷电波及的小爆炸，不加锁
        if ((m[i, j] & (DiamondCore.WITH3NORMALCLEAR | DiamondCore.WILLFIRE | DiamondCore.WILLTHUNDER)) != 0 &&
            (m[i, j] & (DiamondCore.FIRECENTER | DiamondCore.THUNDERCENTER)) == 0)
        {
            // Fire and thunder centres are left out, so a centre gets only its big effect.
            Instantiate(ShapedstonesExplodePrefab[1], position, Quaternion.identity);
        }
        //挑战模式分数
        if ((m[i, j] & DiamondCore.WITHSHOWCHALLENGEMARK) == DiamondCore.WITHSHOWCHALLENGEMARK &&
            isChallengeMode && challengeMarkArray != null)
        {
            // The score shows only in challenge mode with challengeMarkArray set, and only if the
            // prefab holds a TextMesh.
            GameObject mark = (GameObject)Instantiate(ChallengeSorcePrefab, new Vector3(j * 4, -i * 4, hintDepth), Quaternion.identity);
            TextMesh text = mark.GetComponentInChildren<TextMesh>();
            if (text)
            {
                text.text = challengeMarkArray[i, j].ToString();
            }
        }
        //boss层的尘土
        if (this.Chip == BossChip)
        {
            // On the boss chip, BossLevel runs for every cell passed in, whatever its flags.
            BossLevel(i, j);
        }
    }

    int InterlinkOrder(int i, int j)
    {
        // This masks out the order field and shifts it down to a plain count.
        return (int)((m[i, j] & DiamondCore.GETINTERLINKORDER) >> DiamondCore.INTERLINKORDERMOVE);
    }

    //连锁爆炸按顺序延迟，只有最后爆炸的才解除Playing锁
    void SetInterlinkExplode(GameObject effect, int i, int j, long center)
    {
        ExplodeCtrl ctrl = effect.GetComponent<ExplodeCtrl>();
        int order = InterlinkOrder(i, j);
        ctrl.delayTime = order * interlinkDelayTime;
        for (int x = 0; x < lineNum; x++)
        {
            for (int y = 0; y < columnNum; y++)
            {
                //交换中的格子不会调用CenterPlay，不算在内
                if ((m[x, y] & center) == center && (m[x, y] & DiamondCore.WITHCHANGE) == 0 &&
                    InterlinkOrder(x, y) > order)
                {
                    // Only an effect with no later link of its kind keeps its prefab type. Cells
                    // mid-swap and equal orders do not count, so links of order 0 and 1 leave only
                    // the order-1 effect unchanged, and both beams of one cell share the result.
                    ctrl.type = 0;
                }
            }
        }
    }
}
