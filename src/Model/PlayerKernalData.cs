/*
 * Holds a player's high score and remaining brick count, and sends every change through the static
 * evePlayerKernalData event as a key/value update so listeners can refresh. PlayerKernalDataProxy
 * adds the game operations on those two values and keeps its first constructed instance for
 * GetInstance, which returns null until then. Its constructor also builds five rectangle shapes,
 * from which RecordStaticBrickHigh works out how tall a rotated brick stands.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Model
{
    /// <summary>
    /// Setters raise the event only when a handler is attached; the constructor writes the fields
    /// directly, so building an instance raises nothing.
    /// </summary>
    public class PlayerKernalData
    {
        private float highScore;
        private int remainBricks;

        //定义事件
        public static event del_PlayerKernalData evePlayerKernalData;

        /// <summary>
        /// 属性:highScore
        /// </summary>
        ///	<value name="HighScore">float HighScore </value>
        public float HighScore
        {
            get
            {
                return highScore;
            }

            set
            {
                highScore = value;
                // Both properties share one event, so handlers tell the updates apart by this key.
                if (evePlayerKernalData != null)
                {
                    KeyValueUpdate kv = new KeyValueUpdate("HighScore", HighScore);
                    evePlayerKernalData(kv);
                }
            }
        }
        /// <summary>
        /// 属性:remainBricks
        /// </summary>
        ///	<value name="RemainBricks">int RemainBricks </value>
        public int RemainBricks
        {
            get
            {
                return remainBricks;
            }

            set
            {
                remainBricks = value;
                if (evePlayerKernalData != null)
                {
                    KeyValueUpdate kv = new KeyValueUpdate("RemainBricks", RemainBricks);
                    evePlayerKernalData(kv);
                }

            }
        }

        public PlayerKernalData(float highScore, int remainBrick)
        {
            this.highScore = highScore;
            this.remainBricks = remainBrick;
        }
    }

    public class PlayerKernalDataProxy : PlayerKernalData
    {
        /// <summary>
        /// Only the first constructor call sets this; later instances are still built, but
        /// GetInstance keeps returning the first one.
        /// </summary>
        private static PlayerKernalDataProxy _Instance;
        private float currentHighScore;
        /// <summary>
        /// At 1, endPosX in JudgeIsIncreaseHighScore equals posY.
        /// </summary>
        private float endPosRatio = 1f;
        public float OriginalInitHighScore = 0;
        public int OriginalRemainBricks = 11;
        /// <summary>
        /// Entry n here and entry n of brickPointLength describe the same shape: its corners and
        /// their distance from the centre. InputData fills both lists together.
        /// </summary>
        private List<List<Vector2>> brickPointList = new List<List<Vector2>>();
        private List<float> brickPointLength = new List<float>();
        private List<Vector2> brickPoint0 = new List<Vector2>();
        private List<Vector2> brickPoint1 = new List<Vector2>();
        private List<Vector2> brickPoint2 = new List<Vector2>();
        private List<Vector2> brickPoint3 = new List<Vector2>();
        private List<Vector2> brickPoint4 = new List<Vector2>();


        public PlayerKernalDataProxy(float highScore, int remainBricks) : base(highScore, remainBricks)
        {
            if (_Instance == null)
            {

                _Instance = this;
            }
            else
            {
                Debug.LogError(this.GetType() + "不允许构造函数重复实例化");
            }
            BrickPointData();
        }

        public static PlayerKernalDataProxy GetInstance()
        {
            if (_Instance != null)
            {
                return _Instance;
            }
            else
            {
                Debug.LogWarning("请先调用构造函数");
                return null;
            }
        }
        /// <summary>
        /// Every brick change goes through RemainBricks, so each one raises a "RemainBricks"
        /// update.
        /// </summary>
        public void DecreaseRemainBricks()
        {
            RemainBricks -= 1;
        }
        public int CurrentRemainBricks()
        {
            return RemainBricks;
        }
        public void AccessRewardBricks()
        {
            RemainBricks += 11;
        }
        public void RewardAdsBricks()
        {
            RemainBricks += 5;
        }
        public void RestoreRemainBricks()
        {
            RemainBricks = OriginalRemainBricks;
        }
        /// <summary>
        /// Uses the high score as it was before any change. With high 10 and num 14: increaseHigh
        /// 4, posY 12, endPosX 12, and the score becomes 14, raising an update. If num is 10 or
        /// less: increaseHigh 0, posY 10, isRainbowDestroy true, and there is no update.
        /// </summary>
        public void JudgeIsIncreaseHighScore(float num,out bool isRainbowDestroy, out float increaseHigh, out float posY, out float endPosX)
        {
            currentHighScore = HighScore;
            if (num > currentHighScore)
            {
                isRainbowDestroy = false;
                increaseHigh = num - currentHighScore;
                posY = currentHighScore + increaseHigh * 0.5f;
                endPosX = (currentHighScore + increaseHigh * 0.5f) * endPosRatio;
                IncreaseHighScore(num);
            }
            else
            {
                isRainbowDestroy = true;
                increaseHigh = 0;
                posY = currentHighScore;
                endPosX = currentHighScore * endPosRatio;
            }          
        }       
        private void IncreaseHighScore(float num)
        {          
           HighScore = num;           
        }
        public void RestoreHighScore()
        {
            HighScore = OriginalInitHighScore;
        }
        public float GetHighScore()
        {
            return HighScore;
        }
        /// <summary>
        /// Turns each corner's angle, atan(y/x), by arc radians and takes |sin| times the corner
        /// distance; the largest result is returned. Shape 0 at arc 0 gives 0.707 × 0.354 ≈ 0.25,
        /// which is its half height. num must be 0 to 4.
        /// </summary>
        public float RecordStaticBrickHigh(int num,float arc)
        {
            float max = 0;
            for (int i = 0; i < brickPointList[num].Count; i++)
            {
                float height = Mathf.Abs(Mathf.Sin(Mathf.Atan(brickPointList[num][i].y / brickPointList[num][i].x) + arc) * brickPointLength[num]);
                if ( height > max)
                {
                    max = height;
                }
            }      

            return max;
        }
        /// <summary>
        /// The call order fixes the indexes 0 to 4 for centred rectangles 0.5 high and 0.5 to 2.5
        /// wide. Calling this again appends the same corners a second time.
        /// </summary>
        public void BrickPointData()
        {
            //1
            InputData(brickPoint0, new Vector2(0.25f, 0.25f), new Vector2(0.25f, -0.25f),
                new Vector2(-0.25f, 0.25f), new Vector2(-0.25f, -0.25f));

            //2
            InputData(brickPoint1, new Vector2(0.5f, 0.25f), new Vector2(0.5f, -0.25f),
                new Vector2(-0.5f, 0.25f), new Vector2(-0.5f, -0.25f));

            //3
            InputData(brickPoint2, new Vector2(0.75f, 0.25f), new Vector2(0.75f, -0.25f),
                new Vector2(-0.75f, 0.25f), new Vector2(-0.75f, -0.25f));

            //4
            InputData(brickPoint3, new Vector2(1f, 0.25f), new Vector2(1f, -0.25f),
                new Vector2(-1f, 0.25f), new Vector2(-1f, -0.25f));

            //5
            InputData(brickPoint4, new Vector2(1.25f, 0.25f), new Vector2(1.25f, -0.25f),
                new Vector2(-1.25f, 0.25f), new Vector2(-1.25f, -0.25f));
        }    
        private void InputData(List<Vector2> list ,params Vector2[] point)
        {
            for (int i = 0; i < point.Length; i++)
            {
                list.Add(point[i]);
            }
            // Every corner of a centred rectangle is the same distance from the centre, so the
            // first corner serves for all of them; for example, (1.25, 0.25) gives √1.625 ≈ 1.275.
            brickPointLength.Add(Mathf.Sqrt(Mathf.Pow(list[0].x,2) + Mathf.Pow(list[0].y,2)));
            brickPointList.Add(list);
        }
        public void InitAllOriginalValues()
        {
            // Assigning each value to itself runs both setters, which pushes the current values to
            // every listener.
            HighScore = HighScore;        
            RemainBricks = RemainBricks;         
        }
    }
}
