/*
 * Loads the static tables from tab-separated text files into static dictionaries. TableReader
 * turns a file into rows, and each Load clears its store and refills it, keyed by the first
 * column, or by the second in StarLevelMgr, whose rows are tagged by their first column.
 * GameStart.Init calls each Load before any lookup. For an unknown key the lookups return null, or
 * the key itself for tips, except the body lookups, which index the dictionary directly and throw
 * KeyNotFoundException.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using LoveDance.Client.Data.StarLevel;
using LoveDance.Client.Logic;

namespace LoveDance.Client.Data
{
    /// <summary>
    /// Reads a tab-separated table; blank lines and lines starting with # are left out.
    /// </summary>
    public static class TableReader
    {
        /// <summary>
        /// Nothing is trimmed, so a line of spaces is kept as a row, and only a # in the very first
        /// column marks a comment.
        /// </summary>
        public static List<string[]> Read(string path)
        {
            List<string[]> rows = new List<string[]>();
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Length > 0 && line[0] != '#')
                {
                    // Empty columns are kept: "1\t\tx" gives three columns, the middle one empty.
                    rows.Add(line.Split('\t'));
                }
            }
            return rows;
        }
    }
}

namespace LoveDance.Client.Data.Item
{
    public class CItemInfo
    {
        public uint m_nType;
        public string m_strName;
        public string m_strIcon;
        public string m_strIntro;
        public int m_EffectLevel;
        public int m_ClothPos;

        public int GetClothPos()
        {
            return m_ClothPos;
        }
    }

    public static class ItemDataMgr
    {
        static Dictionary<uint, CItemInfo> s_Items = new Dictionary<uint, CItemInfo>();

        public static void Load(string path)
        {
            s_Items.Clear();
            foreach (string[] row in TableReader.Read(path))
            {
                // Column order is id, name, icon, intro, effect level, cloth position. A repeated
                // id replaces the earlier row, and a row with fewer than six columns throws.
                s_Items[uint.Parse(row[0])] = new CItemInfo { m_nType = uint.Parse(row[0]), m_strName = row[1], m_strIcon = row[2], m_strIntro = row[3], m_EffectLevel = int.Parse(row[4]), m_ClothPos = int.Parse(row[5]) };
            }
        }

        /// <summary>
        /// Null for a type not in the table; callers check for that.
        /// </summary>
        public static CItemInfo GetByID(uint id)
        {
            CItemInfo info;
            s_Items.TryGetValue(id, out info);
            return info;
        }
    }
}

namespace LoveDance.Client.Data.StarLevel
{
    public class StarLevelUpBasicConsume
    {
        public byte MaxStarLevel;
        public uint ComsumeStarOne, ComsumeStarTwe, ComsumeStarThree, ComsumeStarFour, ComsumeStarFive;
    }

    public class BasicAddInfo
    {
        public byte m_AddType;
        public byte m_AddValue;
    }

    public class StarLevelUpBasicAdd
    {
        public BasicAddInfo AddpointsOne, AddpointsTwo, AddpointsThree, AddpointsFour, AddpointsFive;
    }
}

namespace LoveDance.Client.Data.StaticData
{
    /// <summary>
    /// The star-level tables: the consume item; per effect level the costs and the bonuses of
    /// stars 1 to 5; per cloth position the body modulus and the body add.
    /// </summary>
    public static class StarLevelMgr
    {
        /// <summary>
        /// Not reset by Load, so it keeps its old value when a table has no ConsumeItem row, and
        /// the last such row wins.
        /// </summary>
        public static uint ConsumeItemId;
        static Dictionary<uint, StarLevelUpBasicConsume> s_Consume = new Dictionary<uint, StarLevelUpBasicConsume>();
        static Dictionary<uint, StarLevelUpBasicAdd> s_Add = new Dictionary<uint, StarLevelUpBasicAdd>();
        static Dictionary<int, float[]> s_Body = new Dictionary<int, float[]>();

        public static void Load(string path)
        {
            s_Consume.Clear();
            s_Add.Clear();
            s_Body.Clear();
            foreach (string[] row in TableReader.Read(path))
            {
                switch (row[0])
                {
                    case "ConsumeItem":
                        ConsumeItemId = uint.Parse(row[1]);
                        break;
                    case "Consume":
                        // Row layout: tag, effect level, max star level, then the costs of stars
                        // one to five in columns 3 to 7.
                        s_Consume[uint.Parse(row[1])] = new StarLevelUpBasicConsume { MaxStarLevel = byte.Parse(row[2]), ComsumeStarOne = uint.Parse(row[3]), ComsumeStarTwe = uint.Parse(row[4]), ComsumeStarThree = uint.Parse(row[5]), ComsumeStarFour = uint.Parse(row[6]), ComsumeStarFive = uint.Parse(row[7]) };
                        break;
                    case "Add":
                        // Five type/value pairs follow the effect level at columns 2-3, 4-5, 6-7,
                        // 8-9 and 10-11, so an Add row needs twelve columns.
                        s_Add[uint.Parse(row[1])] = new StarLevelUpBasicAdd { AddpointsOne = AddInfo(row, 2), AddpointsTwo = AddInfo(row, 4), AddpointsThree = AddInfo(row, 6), AddpointsFour = AddInfo(row, 8), AddpointsFive = AddInfo(row, 10) };
                        break;
                    case "Body":
                        // The invariant culture makes "1.5" parse the same on any machine. Index 0
                        // is the modulus and index 1 the add, as the two getters below read them.
                        s_Body[int.Parse(row[1])] = new float[] { float.Parse(row[2], CultureInfo.InvariantCulture), float.Parse(row[3], CultureInfo.InvariantCulture) };
                        break;
                }
            }
        }

        static BasicAddInfo AddInfo(string[] row, int column)
        {
            // byte.Parse throws for any value outside 0 to 255.
            return new BasicAddInfo { m_AddType = byte.Parse(row[column]), m_AddValue = byte.Parse(row[column + 1]) };
        }

        public static StarLevelUpBasicConsume GetBasucConsumeByLevel(uint effectLevel)
        {
            StarLevelUpBasicConsume consume;
            s_Consume.TryGetValue(effectLevel, out consume);
            return consume;
        }

        public static StarLevelUpBasicAdd GetBasicAddByLevel(uint effectLevel)
        {
            StarLevelUpBasicAdd add;
            s_Add.TryGetValue(effectLevel, out add);
            return add;
        }

        public static float GetBoadyModulusByType(int clothPos)
        {
            // Throws KeyNotFoundException for a cloth position with no Body row.
            return s_Body[clothPos][0];
        }

        public static float GetBoadyAddByType(int clothPos)
        {
            return s_Body[clothPos][1];
        }
    }
}

namespace LoveDance.Client.Data.Tips
{
    public static class SystemTips
    {
        static Dictionary<string, string> s_Tips = new Dictionary<string, string>();

        public static void Load(string path)
        {
            s_Tips.Clear();
            foreach (string[] row in TableReader.Read(path))
            {
                s_Tips[row[0]] = row[1];
            }
        }

        /// <summary>
        /// The text stored under the key, formatted with the arguments; the key itself where there
        /// is none.
        /// </summary>
        public static string GetTipsContent(string key, params object[] args)
        {
            string text;
            // A missing key is returned as it is, unformatted. A stored text that names more
            // placeholders than args were given, such as "{1}" with one argument, makes
            // string.Format throw.
            return s_Tips.TryGetValue(key, out text) ? string.Format(text, args) : key;
        }
    }
}

namespace LoveDance.Client.Data.Common
{
    public static class CommonLogicData
    {
        /// <summary>
        /// Set by GameStart.Init; null until then.
        /// </summary>
        public static PlayerBase MainPlayer;
    }
}
