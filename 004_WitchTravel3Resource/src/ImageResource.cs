/*
 * Holds every game sprite as a static, read-only ImageResource field, each read from a PNG file
 * under a fixed relative folder when the class is first used. The nested Loader builds each file
 * path from a subfolder and a base name, then calls the private constructor. The constructor
 * decodes the file into a frozen BitmapImage and stores the display size the caller gave. Static
 * fields are set up in declaration order, and the index constants count positions in that order. A
 * missing file stops type setup with an exception, except for map chips, whose fields are left
 * null instead.
 */
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.IO;

namespace WitchTravel3.Resource
{
    /// <summary>
    /// Only the nested Loader can create instances, because the constructor is private, so the set
    /// of images is fixed to the static fields declared here.
    /// </summary>
    public sealed class ImageResource
    {
        /// <summary>
        /// Positions of the first enemy, trap and item image among the static image fields below,
        /// as the map data window counts them. Adding a sprite before one of them means updating
        /// the matching constant as well.
        /// </summary>
        public const int EnemyImageNo = 48;
        /// <summary>
        /// Enemy0 through Enemy55 take 56 positions, from 48 to 103, so Trap0 lands at 104.
        /// </summary>
        public const int TrapImageNo = 104;
        /// <summary>
        /// Trap0 through Trap15 take 16 positions, from 104 to 119, so Item0 lands at 120.
        /// </summary>
        public const int ItemImageNo = 120;

        /// <summary>
        /// Decoded and frozen in the constructor, so it can be read from any thread and never
        /// changes afterwards.
        /// </summary>
        public readonly BitmapImage Image;
        /// <summary>
        /// Display size in the units the caller passed, not read from the bitmap's pixels. For
        /// example, Explosion is shown at 60 by 60 whatever the PNG's own size is.
        /// </summary>
        public readonly int ShowWidth, ShowHeight;
        private ImageResource(string name, int width, int height)
        {
            ShowWidth = width;
            ShowHeight = height;

            // Decoding happens here, during construction. A failed read or decode ends the
            // constructor with that exception, and no instance is created.
            Image = LoadImageCheck(name);
        }


        /// <summary>
        /// Builds the bitmap from an open file stream rather than from a URI. This lets the stream
        /// be closed as soon as decoding ends.
        /// </summary>
        private BitmapImage LoadImageCheck(string name)
        {
            // FileMode.Open throws if the file is absent. The relative path resolves against the
            // process's current directory, not the executable's folder.
            using (FileStream fin = new FileStream(name, FileMode.Open))
            {
                //マルチスレッドでアクセスするために普通の方法じゃダメ

                BitmapImage returnImage = new BitmapImage();

                returnImage.BeginInit();
                // OnLoad makes EndInit read and decode the whole stream at once. Without it the
                // bitmap could try to read the stream after the using block has disposed it.
                returnImage.CacheOption = BitmapCacheOption.OnLoad;
                // StreamSource and CacheOption only take effect when set between BeginInit and
                // EndInit, so this order matters.
                returnImage.StreamSource = fin;
                returnImage.EndInit();
                // Freezing makes the bitmap immutable, and WPF then lets threads other than the
                // creating one use it.
                returnImage.Freeze();

                return returnImage;
            }
        }

        /// <summary>
        /// Creates a new Size from the two stored ints on each read.
        /// </summary>
        public Size ShowSize
        {
            get
            {
                return new Size(ShowWidth, ShowHeight);
            }
        }
        
        #region 画像リソース

        /// <summary>
        /// C# runs these static initializers in textual order the first time the type is used. An
        /// exception from any one of them surfaces as a TypeInitializationException, and the whole
        /// type then stays unusable.
        /// </summary>
        public readonly static ImageResource Title = Loader.LoadImage("title", 288, 108);
        public readonly static ImageResource Blood = Loader.LoadImage("blood", 20, 20);
        public readonly static ImageResource Door = Loader.LoadImage("door", 20, 20);
        public readonly static ImageResource Goal = Loader.LoadImage("goal", 20, 20);
        public readonly static ImageResource Life = Loader.LoadImage("life", 20, 20);
        public readonly static ImageResource Player = Loader.LoadImage("player", 20, 20);
        #region ショットリソース

        
        /// <summary>
        /// Shot sprites come from the shot subfolder. Sizes differ per sprite; Explosion is three
        /// times Bomb's 20 by 20.
        /// </summary>
        public readonly static ImageResource Bomb = Loader.LoadShotImage("bomb", 20, 20);
        public readonly static ImageResource Explosion = Loader.LoadShotImage("explosion", 60, 60);

        public readonly static ImageResource EnemyShot0 = Loader.LoadShotImage("enemyShot0", 20, 20);
        public readonly static ImageResource EnemyShot1 = Loader.LoadShotImage("enemyShot1", 20, 20);
        public readonly static ImageResource EnemyShot2 = Loader.LoadShotImage("enemyShot2", 20, 20);
        public readonly static ImageResource EnemyShot3 = Loader.LoadShotImage("enemyShot3", 20, 20);
        public readonly static ImageResource EnemyShot4 = Loader.LoadShotImage("enemyShot4", 20, 20);
        public readonly static ImageResource EnemyShot5 = Loader.LoadShotImage("enemyShot5", 20, 20);
        public readonly static ImageResource EnemyShot6 = Loader.LoadShotImage("enemyShot6", 20, 20);
        public readonly static ImageResource EnemyShot7 = Loader.LoadShotImage("enemyShot7", 20, 20);
        /// <summary>
        /// EnemyShot8, EnemyShot12 and EnemyShot14 are the enemy shots larger than 20 by 20. The
        /// last two are 40 wide by 20 high.
        /// </summary>
        public readonly static ImageResource EnemyShot8 = Loader.LoadShotImage("enemyShot8", 40, 40);
        public readonly static ImageResource EnemyShot9 = Loader.LoadShotImage("enemyShot9", 20, 20);
        public readonly static ImageResource EnemyShot10 = Loader.LoadShotImage("enemyShot10", 20, 20);
        public readonly static ImageResource EnemyShot11 = Loader.LoadShotImage("enemyShot11", 20, 20);
        public readonly static ImageResource EnemyShot12 = Loader.LoadShotImage("enemyShot12", 40, 20);
        public readonly static ImageResource EnemyShot13 = Loader.LoadShotImage("enemyShot13", 20, 20);
        public readonly static ImageResource EnemyShot14 = Loader.LoadShotImage("enemyShot14", 40, 20);
        public readonly static ImageResource EnemyShot15 = Loader.LoadShotImage("enemyShot15", 20, 20);
        public readonly static ImageResource EnemyShot16 = Loader.LoadShotImage("enemyShot16", 20, 20);

        /// <summary>
        /// Player shots are 12 by 12 except PlayerShot3, which is 36 by 36.
        /// </summary>
        public readonly static ImageResource PlayerShot0 = Loader.LoadShotImage("player_shot0", 12, 12);
        public readonly static ImageResource PlayerShot1 = Loader.LoadShotImage("player_shot1", 12, 12);
        public readonly static ImageResource PlayerShot2 = Loader.LoadShotImage("player_shot2", 12, 12);
        public readonly static ImageResource PlayerShot3 = Loader.LoadShotImage("player_shot3", 36, 36);
        public readonly static ImageResource PlayerShot4 = Loader.LoadShotImage("player_shot4", 12, 12);
        public readonly static ImageResource PlayerShot5 = Loader.LoadShotImage("player_shot5", 12, 12);
        public readonly static ImageResource PlayerShot6 = Loader.LoadShotImage("player_shot6", 12, 12);
        public readonly static ImageResource PlayerShot7 = Loader.LoadShotImage("player_shot7", 12, 12);
        public readonly static ImageResource PlayerShot8 = Loader.LoadShotImage("player_shot8", 12, 12);
        #endregion
        #region マップチップの背景りソース 画像数14
        /// <summary>
        /// Loaded through LoadMapChipImage, so any of these fields is null when its PNG is absent.
        /// Code reading a map chip has to allow for that.
        /// </summary>
        public readonly static ImageResource MapChip0 = Loader.LoadMapChipImage("mapChip0", 20, 20);
        public readonly static ImageResource MapChip1 = Loader.LoadMapChipImage("mapChip1", 20, 20);
        public readonly static ImageResource MapChip2 = Loader.LoadMapChipImage("mapChip2", 20, 20);
        public readonly static ImageResource MapChip3 = Loader.LoadMapChipImage("mapChip3", 20, 20);
        public readonly static ImageResource MapChip4 = Loader.LoadMapChipImage("mapChip4", 20, 20);
        public readonly static ImageResource MapChip5 = Loader.LoadMapChipImage("mapChip5", 20, 20);
        public readonly static ImageResource MapChip6 = Loader.LoadMapChipImage("mapChip6", 20, 20);
        public readonly static ImageResource MapChip7 = Loader.LoadMapChipImage("mapChip7", 20, 20);
        public readonly static ImageResource MapChip8 = Loader.LoadMapChipImage("mapChip8", 20, 20);
        public readonly static ImageResource MapChip9 = Loader.LoadMapChipImage("mapChip9", 20, 20);
        public readonly static ImageResource MapChip10 = Loader.LoadMapChipImage("mapChip10", 20, 20);
        public readonly static ImageResource MapChip11 = Loader.LoadMapChipImage("mapChip11", 20, 20);
        public readonly static ImageResource MapChip12 = Loader.LoadMapChipImage("mapChip12", 20, 20);
        public readonly static ImageResource MapChip13 = Loader.LoadMapChipImage("mapChip13", 20, 20);
        #endregion

        #region エネミーリソース　画像数 56

        /// <summary>
        /// Enemy0 is at position 48 because 6 general images, 2 bomb images, 17 enemy shots, 9
        /// player shots and 14 map chips come before it: 6 + 2 + 17 + 9 + 14 = 48, which matches
        /// EnemyImageNo.
        /// </summary>
        public readonly static ImageResource Enemy0 = Loader.LoadMapObjectImage("enemy0", 20, 20);
        public readonly static ImageResource Enemy1 = Loader.LoadMapObjectImage("enemy1", 20, 20);
        public readonly static ImageResource Enemy2 = Loader.LoadMapObjectImage("enemy2", 20, 20);
        public readonly static ImageResource Enemy3 = Loader.LoadMapObjectImage("enemy3", 30, 30);
        public readonly static ImageResource Enemy4 = Loader.LoadMapObjectImage("enemy4", 20, 20);
        public readonly static ImageResource Enemy5 = Loader.LoadMapObjectImage("enemy5", 20, 20);
        public readonly static ImageResource Enemy6 = Loader.LoadMapObjectImage("enemy6", 20, 20);
        public readonly static ImageResource Enemy7 = Loader.LoadMapObjectImage("enemy7", 20, 20);
        public readonly static ImageResource Enemy8 = Loader.LoadMapObjectImage("enemy8", 20, 20);
        public readonly static ImageResource Enemy9 = Loader.LoadMapObjectImage("enemy9", 20, 20);
        public readonly static ImageResource Enemy10 = Loader.LoadMapObjectImage("enemy10", 20, 20);
        public readonly static ImageResource Enemy11 = Loader.LoadMapObjectImage("enemy11", 20, 20);
        public readonly static ImageResource Enemy12 = Loader.LoadMapObjectImage("enemy12", 20, 20);
        public readonly static ImageResource Enemy13 = Loader.LoadMapObjectImage("enemy13", 20, 20);
        public readonly static ImageResource Enemy14 = Loader.LoadMapObjectImage("enemy14", 20, 20);
        public readonly static ImageResource Enemy15 = Loader.LoadMapObjectImage("enemy15", 20, 20);
        public readonly static ImageResource Enemy16 = Loader.LoadMapObjectImage("enemy16", 20, 20);
        public readonly static ImageResource Enemy17 = Loader.LoadMapObjectImage("enemy17", 20, 20);
        public readonly static ImageResource Enemy18 = Loader.LoadMapObjectImage("enemy18", 20, 20);
        public readonly static ImageResource Enemy19 = Loader.LoadMapObjectImage("enemy19", 20, 20);
        public readonly static ImageResource Enemy20 = Loader.LoadMapObjectImage("enemy20", 20, 20);
        public readonly static ImageResource Enemy21 = Loader.LoadMapObjectImage("enemy21", 20, 20);
        public readonly static ImageResource Enemy22 = Loader.LoadMapObjectImage("enemy22", 20, 20);
        public readonly static ImageResource Enemy23 = Loader.LoadMapObjectImage("enemy23", 20, 20);
        public readonly static ImageResource Enemy24 = Loader.LoadMapObjectImage("enemy24", 20, 20);
        public readonly static ImageResource Enemy25 = Loader.LoadMapObjectImage("enemy25", 20, 20);
        /// <summary>
        /// Enemy sprites vary between 20, 30, 40 and 60 square. Enemy3 is 30 by 30, and Enemy26 is
        /// the first at 40 by 40.
        /// </summary>
        public readonly static ImageResource Enemy26 = Loader.LoadMapObjectImage("enemy26", 40, 40);
        public readonly static ImageResource Enemy27 = Loader.LoadMapObjectImage("enemy27", 20, 20);
        public readonly static ImageResource Enemy28 = Loader.LoadMapObjectImage("enemy28", 20, 20);
        public readonly static ImageResource Enemy29 = Loader.LoadMapObjectImage("enemy29", 20, 20);
        public readonly static ImageResource Enemy30 = Loader.LoadMapObjectImage("enemy30", 20, 20);
        public readonly static ImageResource Enemy31 = Loader.LoadMapObjectImage("enemy31", 20, 20);
        public readonly static ImageResource Enemy32 = Loader.LoadMapObjectImage("enemy32", 20, 20);
        public readonly static ImageResource Enemy33 = Loader.LoadMapObjectImage("enemy33", 60, 60);
        public readonly static ImageResource Enemy34 = Loader.LoadMapObjectImage("enemy34", 60, 60);
        public readonly static ImageResource Enemy35 = Loader.LoadMapObjectImage("enemy35", 40, 40);
        public readonly static ImageResource Enemy36 = Loader.LoadMapObjectImage("enemy36", 60, 60);
        public readonly static ImageResource Enemy37 = Loader.LoadMapObjectImage("enemy37", 60, 60);
        public readonly static ImageResource Enemy38 = Loader.LoadMapObjectImage("enemy38", 60, 60);
        public readonly static ImageResource Enemy39 = Loader.LoadMapObjectImage("enemy39", 60, 60);
        public readonly static ImageResource Enemy40 = Loader.LoadMapObjectImage("enemy40", 40, 40);
        public readonly static ImageResource Enemy41 = Loader.LoadMapObjectImage("enemy41", 60, 60);
        public readonly static ImageResource Enemy42 = Loader.LoadMapObjectImage("enemy42", 60, 60);
        public readonly static ImageResource Enemy43 = Loader.LoadMapObjectImage("enemy43", 40, 40);
        public readonly static ImageResource Enemy44 = Loader.LoadMapObjectImage("enemy44", 60, 60);
        public readonly static ImageResource Enemy45 = Loader.LoadMapObjectImage("enemy45", 40, 40);
        public readonly static ImageResource Enemy46 = Loader.LoadMapObjectImage("enemy46", 60, 60);
        public readonly static ImageResource Enemy47 = Loader.LoadMapObjectImage("enemy47", 60, 60);
        public readonly static ImageResource Enemy48 = Loader.LoadMapObjectImage("enemy48", 60, 60);
        public readonly static ImageResource Enemy49 = Loader.LoadMapObjectImage("enemy49", 60, 60);
        public readonly static ImageResource Enemy50 = Loader.LoadMapObjectImage("enemy50", 40, 40);
        public readonly static ImageResource Enemy51 = Loader.LoadMapObjectImage("enemy51", 40, 40);
        #region ボスリソース

        /// <summary>
        /// Enemy52 and Enemy53 are the only non-square enemy sizes: 60 by 40 and 80 by 100.
        /// </summary>
        public readonly static ImageResource Enemy52 = Loader.LoadMapObjectImage("enemy52", 60, 40);
        public readonly static ImageResource Enemy53 = Loader.LoadMapObjectImage("enemy53", 80, 100);
        public readonly static ImageResource Enemy54 = Loader.LoadMapObjectImage("enemy54", 20, 20);
        public readonly static ImageResource Enemy55 = Loader.LoadMapObjectImage("enemy55", 60, 60);
        #endregion
        #endregion

        #region トラップリソース

        /// <summary>
        /// Traps share the map_object subfolder and loader with enemies, so a trap file name must
        /// not collide with an enemy one.
        /// </summary>
        public readonly static ImageResource Trap0 = Loader.LoadMapObjectImage("trap0", 20, 20);
        public readonly static ImageResource Trap1 = Loader.LoadMapObjectImage("trap1", 20, 20);
        public readonly static ImageResource Trap2 = Loader.LoadMapObjectImage("trap2", 20, 20);
        public readonly static ImageResource Trap3 = Loader.LoadMapObjectImage("trap3", 20, 20);
        public readonly static ImageResource Trap4 = Loader.LoadMapObjectImage("trap4", 20, 20);
        public readonly static ImageResource Trap5 = Loader.LoadMapObjectImage("trap5", 20, 20);
        public readonly static ImageResource Trap6 = Loader.LoadMapObjectImage("trap6", 20, 20);
        public readonly static ImageResource Trap7 = Loader.LoadMapObjectImage("trap7", 20, 20);
        public readonly static ImageResource Trap8 = Loader.LoadMapObjectImage("trap8", 20, 20);
        public readonly static ImageResource Trap9 = Loader.LoadMapObjectImage("trap9", 20, 20);
        public readonly static ImageResource Trap10 = Loader.LoadMapObjectImage("trap10", 20, 20);
        public readonly static ImageResource Trap11 = Loader.LoadMapObjectImage("trap11", 20, 20);
        public readonly static ImageResource Trap12 = Loader.LoadMapObjectImage("trap12", 20, 20);
        public readonly static ImageResource Trap13 = Loader.LoadMapObjectImage("trap13", 20, 20);
        public readonly static ImageResource Trap14 = Loader.LoadMapObjectImage("trap14", 20, 20);
        public readonly static ImageResource Trap15 = Loader.LoadMapObjectImage("trap15", 20, 20);
        #endregion

        #region アイテムリソース

        /// <summary>
        /// Items come from their own item subfolder, all at 20 by 20.
        /// </summary>
        public readonly static ImageResource Item0 = Loader.LoadItemImage("item0", 20, 20);
        public readonly static ImageResource Item1 = Loader.LoadItemImage("item1", 20, 20);
        public readonly static ImageResource Item2 = Loader.LoadItemImage("item2", 20, 20);
        public readonly static ImageResource Item3 = Loader.LoadItemImage("item3", 20, 20);
        public readonly static ImageResource Item4 = Loader.LoadItemImage("item4", 20, 20);
        public readonly static ImageResource Item5 = Loader.LoadItemImage("item5", 20, 20);
        public readonly static ImageResource Item6 = Loader.LoadItemImage("item6", 20, 20);
        public readonly static ImageResource Item7 = Loader.LoadItemImage("item7", 20, 20);
        public readonly static ImageResource Item8 = Loader.LoadItemImage("item8", 20, 20);
        public readonly static ImageResource Item9 = Loader.LoadItemImage("item9", 20, 20);
        public readonly static ImageResource Item10 = Loader.LoadItemImage("item10", 20, 20);
        public readonly static ImageResource Item11 = Loader.LoadItemImage("item11", 20, 20);
        public readonly static ImageResource Item12 = Loader.LoadItemImage("item12", 20, 20);
        public readonly static ImageResource Item13 = Loader.LoadItemImage("item13", 20, 20);
        public readonly static ImageResource Item14 = Loader.LoadItemImage("item14", 20, 20);
        public readonly static ImageResource Item15 = Loader.LoadItemImage("item15", 20, 20);

        #endregion
        /// <summary>
        /// 子クラスにしただけ
        /// </summary>
        private static class Loader
        {
            /// <summary>
            /// Every path starts from this relative root, so the resource folder must sit under the
            /// current directory.
            /// </summary>
            private const string root = "リソース/画像/";
            private const string extension = ".png";
            private const string mapObject = "map_object/";
            private const string item = "item/";
            private const string shot = "shot/";
            private const string mapChip = "map_chip/"; 

            public static ImageResource LoadImage(string name, int width, int height)
            {
                // For example, "title" becomes "リソース/画像/title.png".
                return new ImageResource(root + name + extension, width, height);
            }

            public static ImageResource LoadMapObjectImage(string name, int width, int height)
            {
                // For example, "enemy3" becomes "リソース/画像/map_object/enemy3.png".
                return new ImageResource(root + mapObject + name + extension, width, height);
            }

            public static ImageResource LoadItemImage(string name, int width, int height)
            {
                return new ImageResource(root + item + name + extension, width, height);
            }

            public static ImageResource LoadShotImage(string name, int width, int height)
            {
                return new ImageResource(root + shot + name + extension, width, height);
            }

            /// <summary>
            /// Unlike the other loaders, this one checks for the file first and returns null when
            /// it is missing, rather than letting FileStream throw during type setup.
            /// </summary>
            public static ImageResource LoadMapChipImage(string name, int width, int height)
            {
                string path = root + mapChip + name + extension;

                if (File.Exists(path)) return new ImageResource(path, width, height);
                else return null;
            }
        }
        #endregion
    }
}
