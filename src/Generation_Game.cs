/*
 * Builds the block layout for the chosen level when the scene starts. Start picks one layout
 * method from Help_Script.Select_Level; a value outside 1–6 builds nothing. Every layout creates
 * blocks in pairs mirrored across x = 0 and parents them under Cn. Each block's world position is
 * set on a grid where column i is at ±(100·i/3.8 + 13) and row j is at 70·j/3.8. The number of
 * blocks each layout creates equals the Cnt_Blocks total that Help_Script.Start sets for that
 * level. Ball_Control counts that total down to finish the level, so changing a layout means
 * changing that total too.
 */
using UnityEngine;

public class Generation_Game : MonoBehaviour {
    /// <summary>
    /// Level_3 uses indexes 0–3 and the random layouts draw from 0–3, so at least four prefabs are
    /// needed.
    /// </summary>
    public GameObject[] Blocks;
    public GameObject Cn;
    void Start ()
    {
        switch (Help_Script.Select_Level)
        {
            case (1): Level_1();
                break;
            case (2): Level_2();
                break;
            case (3): Level_3();
                break;
            case (4): Level_4();
                break;
            case (5): Level_5();
                break;
            case (6): Level_6();
                break;
        }
    }

    /// <summary>
    /// Places a 5-column by 5-row grid of Blocks[0] on each side, 50 blocks in all.
    /// </summary>
    private void Level_1()
    {
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                GameObject bl = Instantiate(Blocks[0]);
                // Resetting the local scale after SetParent sets the block's local scale under Cn
                // to 1; by default SetParent keeps the world scale instead. The world position is
                // set afterwards.
                bl.transform.SetParent(Cn.transform);
                GameObject bl2 = Instantiate(Blocks[0]);
                bl2.transform.SetParent(Cn.transform);
                bl.transform.localScale = new Vector3(1, 1, 1);
                bl2.transform.localScale = new Vector3(1, 1, 1);

                // Example: i = 1, j = 2 gives x = -(26.3 + 13) = -39.3 for the left block and
                // +39.3 for the right, with y = 36.8. The 13 offset leaves a gap at the centre
                // line.
                Vector3 position = new Vector3(-100f * (i / 3.8f) - 13, 70f * (j / 3.8f), 0);
                Vector3 position2 = new Vector3(100f * (i / 3.8f) + 13, 70f * (j / 3.8f), 0);
                bl2.transform.position = position2;
                bl.transform.position = position;
            }
        }
    }

    /// <summary>
    /// Places four rows at y 70, 55, 41 and 24 holding 5, 4, 3 and 5 pairs, each row starting at
    /// the centre: 34 blocks.
    /// </summary>
    private void Level_2()
    {
        for (int i = 0; i < 5; i++)
        {
            GameObject bl1 = Instantiate(Blocks[2]);
            bl1.transform.SetParent(Cn.transform);
            GameObject bl2 = Instantiate(Blocks[2]);
            bl2.transform.SetParent(Cn.transform);
            bl1.transform.localScale = new Vector3(1, 1, 1);
            bl2.transform.localScale = new Vector3(1, 1, 1);

            Vector3 position = new Vector3(-100f * (i / 3.8f) - 13, 70f, 0);
            Vector3 position2 = new Vector3(100f * (i / 3.8f) + 13, 70f, 0);
            bl2.transform.position = position2;
            bl1.transform.position = position;
        }
        for (int i = 0; i < 4; i++)
        {
            GameObject bl1 = Instantiate(Blocks[1]);
            bl1.transform.SetParent(Cn.transform);
            GameObject bl2 = Instantiate(Blocks[1]);
            bl2.transform.SetParent(Cn.transform);
            bl1.transform.localScale = new Vector3(1, 1, 1);
            bl2.transform.localScale = new Vector3(1, 1, 1);

            Vector3 position = new Vector3(-100f * (i / 3.8f) - 13, 55, 0);
            Vector3 position2 = new Vector3(100f * (i / 3.8f) + 13, 55, 0);
            bl2.transform.position = position2;
            bl1.transform.position = position;
        }
        for (int i = 0; i < 3; i++)
        {
            GameObject bl1 = Instantiate(Blocks[2]);
            bl1.transform.SetParent(Cn.transform);
            GameObject bl2 = Instantiate(Blocks[2]);
            bl2.transform.SetParent(Cn.transform);
            bl1.transform.localScale = new Vector3(1, 1, 1);
            bl2.transform.localScale = new Vector3(1, 1, 1);

            Vector3 position = new Vector3(-100f * (i / 3.8f) - 13, 41, 0);
            Vector3 position2 = new Vector3(100f * (i / 3.8f) + 13, 41, 0);
            bl2.transform.position = position2;
            bl1.transform.position = position;
        }
        for (int i = 0; i < 5; i++)
        {
            GameObject bl1 = Instantiate(Blocks[0]);
            bl1.transform.SetParent(Cn.transform);
            GameObject bl2 = Instantiate(Blocks[0]);
            bl2.transform.SetParent(Cn.transform);
            bl1.transform.localScale = new Vector3(1, 1, 1);
            bl2.transform.localScale = new Vector3(1, 1, 1);

            Vector3 position = new Vector3(-100f * (i / 3.8f) - 13, 24, 0);
            Vector3 position2 = new Vector3(100f * (i / 3.8f) + 13, 24, 0);
            bl2.transform.position = position2;
            bl1.transform.position = position;
        }
    }

    /// <summary>
    /// Uses the same 5-by-4 grid shape as Level_1, but row j uses Blocks[j], so each row is a
    /// different type: 40 blocks.
    /// </summary>
    private void Level_3()
    {
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                GameObject bl1 = Instantiate(Blocks[j]);
                bl1.transform.SetParent(Cn.transform);
                GameObject bl2 = Instantiate(Blocks[j]);
                bl2.transform.SetParent(Cn.transform);
                bl1.transform.localScale = new Vector3(1, 1, 1);
                bl2.transform.localScale = new Vector3(1, 1, 1);

                Vector3 position = new Vector3(-100f * (i / 3.8f) - 13, 70f * (j / 3.8f), 0);
                Vector3 position2 = new Vector3(100f * (i / 3.8f) + 13, 70f * (j / 3.8f), 0);
                bl2.transform.position = position2;
                bl1.transform.position = position;
            }
        }
    }

    /// <summary>
    /// Places two diagonals of 5 pairs each. Each pair gets a random type shared by its left and
    /// right block.
    /// </summary>
    private void Level_4()
    {
        for (int i = 0; i < 5; i++)
        {
            int rand = Random.Range(0, 4);
            GameObject bl1 = Instantiate(Blocks[rand]);
            bl1.transform.SetParent(Cn.transform);
            GameObject bl2 = Instantiate(Blocks[rand]);
            bl2.transform.SetParent(Cn.transform);
            bl1.transform.localScale = new Vector3(1, 1, 1);
            bl2.transform.localScale = new Vector3(1, 1, 1);

            // This is the rising diagonal: column i sits at height 70·i/3.8, from 0 up to 73.7.
            Vector3 position = new Vector3(-100f * (i / 3.8f) - 13, 70f * (i / 3.8f), 0);
            Vector3 position2 = new Vector3(100f * (i / 3.8f) + 13, 70f * (i / 3.8f), 0);
            bl2.transform.position = position2;
            bl1.transform.position = position;
        }
        for (int i = 0; i < 5; i++)
        {
            int rand = Random.Range(0, 4);
            GameObject bl1 = Instantiate(Blocks[rand]);
            bl1.transform.SetParent(Cn.transform);
            GameObject bl2 = Instantiate(Blocks[rand]);
            bl2.transform.SetParent(Cn.transform);

            bl1.transform.localScale = new Vector3(1, 1, 1);
            bl2.transform.localScale = new Vector3(1, 1, 1);

            // This is the falling diagonal, from y 73 down to about -0.7. At i = 2 it would sit at
            // 36.2, almost on the rising diagonal's 36.8. So that pair moves down to the i+1
            // height (17.7), and an extra pair is added at the i-1 height (54.6) in the same
            // column. That gives 10 + 10 + 2 = 22 blocks.
            Vector3 position = new Vector3(-100f * (i / 3.8f) - 13, 73 - 70f * (i / 3.8f), 0);
            Vector3 position2 = new Vector3(100f * (i / 3.8f) + 13, 73 - 70f * (i / 3.8f), 0);

            if (i == 2)
            {
                GameObject bl1_1 = Instantiate(Blocks[rand]);
                GameObject bl2_1 = Instantiate(Blocks[rand]);
                bl1_1.transform.SetParent(Cn.transform);
                bl2_1.transform.SetParent(Cn.transform);
                bl1_1.transform.localScale = new Vector3(1, 1, 1);
                bl2_1.transform.localScale = new Vector3(1, 1, 1);

                bl1_1.transform.position = new Vector3(position.x, 73 - 70f * ((i - 1) / 3.8f), 0);
                bl2_1.transform.position = new Vector3(position2.x, 73 - 70f * ((i - 1) / 3.8f), 0);
                position = new Vector3(position.x, 73 - 70f * ((i + 1) / 3.8f), 0);
                position2 = new Vector3(position2.x, 73 - 70f * ((i + 1) / 3.8f), 0);
            }
            bl2.transform.position = position2;
            bl1.transform.position = position;
        }
    }
    
    /// <summary>
    /// Places a centre row of 5 pairs at y 18.4, all of one random type. Rows above and below it
    /// get wider moving away from the centre row.
    /// </summary>
    private void Level_5()
    {
        int cnt = 1;
        int rand = Random.Range(0, 4);
        for (int i = 0; i < 5; i++)
        {
            GameObject bl1 = Instantiate(Blocks[rand]);
            bl1.transform.SetParent(Cn.transform);
            GameObject bl2 = Instantiate(Blocks[rand]);
            bl2.transform.SetParent(Cn.transform);
            bl1.transform.localScale = new Vector3(1, 1, 1);
            bl2.transform.localScale = new Vector3(1, 1, 1);

            Vector3 position = new Vector3(-100f * (i / 3.8f) - 13, 70f / 3.8f, 0);
            Vector3 position2 = new Vector3(100f * (i / 3.8f) + 13, 70f / 3.8f, 0);
            bl2.transform.position = position2;
            bl1.transform.position = position;
        }
        // Adds rows at y 36.8, 55.3 and 73.7 with 1, 2 and 3 pairs of individually random types.
        // cnt never reaches its cap of 4 within three passes.
        for (int j = 0; j < 3; j++)
        {
            for (int i = 0; i < cnt; i++)
            {
                rand = Random.Range(0, 4);
                GameObject bl1 = Instantiate(Blocks[rand]);
                bl1.transform.SetParent(Cn.transform);
                GameObject bl2 = Instantiate(Blocks[rand]);
                bl2.transform.SetParent(Cn.transform);
                bl1.transform.localScale = new Vector3(1, 1, 1);
                bl2.transform.localScale = new Vector3(1, 1, 1);

                Vector3 position = new Vector3(-100f * (i / 3.8f) - 13, 70f * ((j + 2) / 3.8f), 0);
                Vector3 position2 = new Vector3(100f * (i / 3.8f) + 13, 70f * ((j + 2) / 3.8f), 0);
                bl2.transform.position = position2;
                bl1.transform.position = position;

            }
            if (cnt < 4)
                cnt++;
        }
        // Adds rows at y 0, -18.4 and -36.8 (j = 2, 1, 0), again with 1, 2 and 3 pairs: 10 + 12 +
        // 12 = 34 blocks in total.
        cnt = 1;
        for (int j = 2; j > -1; j--)
        {
            for (int i = 0; i < cnt; i++)
            {
                rand = Random.Range(0, 4);
                GameObject bl1 = Instantiate(Blocks[rand]);
                bl1.transform.SetParent(Cn.transform);
                GameObject bl2 = Instantiate(Blocks[rand]);
                bl2.transform.SetParent(Cn.transform);
                bl1.transform.localScale = new Vector3(1, 1, 1);
                bl2.transform.localScale = new Vector3(1, 1, 1);

                Vector3 position = new Vector3(-100f * (i / 3.8f) - 13, 70f * ((j - 2) / 3.8f), 0);
                Vector3 position2 = new Vector3(100f * (i / 3.8f) + 13, 70f * ((j - 2) / 3.8f), 0);
                bl2.transform.position = position2;
                bl1.transform.position = position;

            }
            if (cnt < 4)
                cnt++;
        }


    }

    /// <summary>
    /// Builds rows 0–4 at height 70·i/3.8 with 1 to 5 pairs each, widening upward into a triangle
    /// of 30 blocks. Every block picks its own type.
    /// </summary>
    private void Level_6()
    {
        int rand;
        int cnt = 1;
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < cnt; j++)
            {
                rand = Random.Range(0, 4);
                GameObject bl1 = Instantiate(Blocks[rand]);
                bl1.transform.SetParent(Cn.transform);
                GameObject bl2 = Instantiate(Blocks[rand]);
                bl2.transform.SetParent(Cn.transform);
                bl1.transform.localScale = new Vector3(1, 1, 1);
                bl2.transform.localScale = new Vector3(1, 1, 1);

                Vector3 position = new Vector3(-100f * (j / 3.8f) - 13, 70f * (i / 3.8f), 0);
                Vector3 position2 = new Vector3(100f * (j / 3.8f) + 13, 70f * (i / 3.8f), 0);
                bl2.transform.position = position2;
                bl1.transform.position = position;
            }
            if (cnt <6)
               cnt++;
        }
    }
}
