/*
 * Loads one area of a stage from a TMX XML file into the single shared MapData, replacing the
 * previous area's fields. Load reads the size attributes first because LoadLayer sizes its arrays
 * from Width and Height, then reads the BGM property, the back and wall tile layers, and the
 * object groups. The other group becomes start points, goal and doors, and the enemy, item and
 * trap groups become typed lists. Missing layers read as empty and missing groups as no objects; a
 * missing file leaves every field unchanged and returns false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace WitchTravel3.Resource
{
    /// <summary>
    /// マップ上に置かれた物(エネミー・アイテム・罠)と、その位置(ピクセル)
    /// </summary>
    public sealed class MapObject<T> where T : struct
    {
        /// <summary>
        /// The enum member parsed from the object's name attribute.
        /// </summary>
        public T Kind;
        /// <summary>
        /// Read from the object's x and y attributes.
        /// </summary>
        public Point Point;
    }

    /// <summary>
    /// ほかのエリアへのドア
    /// </summary>
    public sealed class MapDoor
    {
        public Point Point;
        /// <summary>
        /// 行き先のエリア
        /// </summary>
        public int Area;
        /// <summary>
        /// 行き先のエリアの開始位置の番号
        /// </summary>
        public int Start;
    }

    /// <summary>
    /// その他のデータ(開始位置・エンド・ドア)
    /// </summary>
    public sealed class MapOtherData
    {
        /// <summary>
        /// ファイルの順の開始位置。0番がステージの始まり
        /// </summary>
        public readonly List<Point> StartPoint = new List<Point>();
        /// <summary>
        /// ゴール。このエリアにないならnull
        /// </summary>
        public Point? End;
        /// <summary>
        /// One entry per door object, in file order.
        /// </summary>
        public readonly List<MapDoor> Door = new List<MapDoor>();
    }

    /// <summary>
    /// テイルドマップ(tmx)から読み込んだ、最後に読み込んだエリアのマップ
    /// </summary>
    public sealed class MapData
    {
        public static readonly MapData Instance = new MapData();

        private const string root = "リソース/マップ/";
        private const string extension = ".tmx";

        /// <summary>
        /// マップの大きさ(マップチップの数)と、マップチップ一つの大きさ(ピクセル)
        /// </summary>
        public int Width, Height, TileWidth, TileHeight;
        /// <summary>
        /// 読み込んだエリアの番号
        /// </summary>
        public int Area;
        public BGMList BGM;
        /// <summary>
        /// [x, y]のマップチップの番号。0はなし、nはMapChip(n-1)。壁は当たり判定あり
        /// </summary>
        public int[,] Back, Wall;
        public MapOtherData Other;
        public List<MapObject<EnemyList>> EnemyList;
        public List<MapObject<ItemList>> ItemList;
        public List<MapObject<TrapList>> TrapList;

        private MapData() { }

        /// <summary>
        /// 「マップ番号_エリア.tmx」を読み込む
        /// </summary>
        /// <returns>ファイルがないならfalse</returns>
        public bool Load(int mapNumber, int area)
        {
            // For example, map 2 and area 1 give リソース/マップ/2_1.tmx, relative to the current
            // directory.
            string path = root + mapNumber + "_" + area + extension;
            if (!File.Exists(path)) return false;

            // Fields change only after the file is found; casting an XAttribute to int parses its
            // text.
            XElement map = XDocument.Load(path).Root;
            Area = area;
            Width = (int)map.Attribute("width");
            Height = (int)map.Attribute("height");
            TileWidth = (int)map.Attribute("tilewidth");
            TileHeight = (int)map.Attribute("tileheight");
            // The BGM is the map property whose name is BGMTag; its value must name a BGMList
            // member, or Enum.Parse throws.
            BGM = (BGMList)Enum.Parse(typeof(BGMList), (string)map.Element("properties").Elements("property")
                .First(p => (string)p.Attribute("name") == MapTagList.BGMTag).Attribute("value"));
            Back = LoadLayer(map, MapTagList.BackTag);
            Wall = LoadLayer(map, MapTagList.WallTag);
            Other = LoadOther(Objects(map, MapTagList.OtherListTag));
            EnemyList = LoadObjects<EnemyList>(map, MapTagList.EnemyListTag);
            ItemList = LoadObjects<ItemList>(map, MapTagList.ItemListTag);
            TrapList = LoadObjects<TrapList>(map, MapTagList.TrapListTag);
            return true;
        }

        private int[,] LoadLayer(XElement map, string name)
        {
            // Indexed [x, y]; if the layer is absent, every cell stays 0, which means empty.
            var tiles = new int[Width, Height];
            var layer = map.Elements("layer").FirstOrDefault(l => (string)l.Attribute("name") == name);
            if (layer == null) return tiles;
            // csvは左上から行ごとに並ぶ
            var numbers = ((string)layer.Element("data")).Split(',');
            for (int i = 0; i < Width * Height; i++)
            {
                // Values are stored row by row: with Width 20, i 45 goes to x 5, y 2. Trim drops
                // the line breaks around values.
                tiles[i % Width, i / Width] = int.Parse(numbers[i].Trim());
            }
            return tiles;
        }

        private static IEnumerable<XElement> Objects(XElement map, string name)
        {
            var group = map.Elements("objectgroup").FirstOrDefault(g => (string)g.Attribute("name") == name);
            // A missing group gives an empty sequence rather than null.
            return group == null ? Enumerable.Empty<XElement>() : group.Elements("object");
        }

        private static Point ObjectPoint(XElement obj) => new Point((double)obj.Attribute("x"), (double)obj.Attribute("y"));

        private static MapOtherData LoadOther(IEnumerable<XElement> objects)
        {
            var other = new MapOtherData();
            foreach (var obj in objects)
            {
                var point = ObjectPoint(obj);
                // Objects with any other name are ignored, and with several end objects the last
                // one wins.
                switch ((string)obj.Attribute("name"))
                {
                    case "start":
                        other.StartPoint.Add(point);
                        break;
                    case "end":
                        other.End = point;
                        break;
                    case "door":
                        // typeは「エリア,開始位置」
                        var tags = ((string)obj.Attribute("type")).Split(',');
                        other.Door.Add(new MapDoor()
                        {
                            Point = point,
                            Area = int.Parse(tags[MapTagList.DoorAreaTag]),
                            Start = int.Parse(tags[MapTagList.DoorStartTag])
                        });
                        break;
                }
            }
            return other;
        }

        /// <summary>
        /// オブジェクトの名前がenumのメンバー名
        /// </summary>
        private static List<MapObject<T>> LoadObjects<T>(XElement map, string name) where T : struct
        {
            return Objects(map, name).Select(obj => new MapObject<T>()
            {
                Kind = (T)Enum.Parse(typeof(T), (string)obj.Attribute("name")),
                Point = ObjectPoint(obj)
            }).ToList();
        }
    }
}
