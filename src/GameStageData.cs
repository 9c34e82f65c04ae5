/*
 * Serializable stage record holding an ID, lists of Line and Point entries and an integer Answer
 * list, each list starting empty.
 */
using System;
using System.Collections.Generic;


[Serializable]
public class GameStageData
{
    public int ID;

    [Serializable]
    public class Line
    {
        public int first;
        public int second;
        public int repeatCount;
        public int direction;
        public int orderNumber;

        /// <summary>
        /// True only when repeatCount + direction + orderNumber is positive; for example, all three
        /// at zero gives false.
        /// </summary>
        public Boolean IsSpecial()
        {
            return (repeatCount + direction + orderNumber) > 0 ? true : false;
        }
        
    }
    [Serializable]
    public class Point
    {
        public int x;
        public int y;

    }

    public List<Line> Lines = new List<Line>();
    public List<Point> Points = new List<Point>();
    public List<int> Answer = new List<int>();
}
