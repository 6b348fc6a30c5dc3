/*
 * Runs one area of a stage frame by frame. The constructor copies the enemies, items and traps out
 * of MapData.Instance. TimerEvent then moves the player, shots and enemies, handles contact,
 * advances explosions and invincibility, and moves the camera. Drawing goes through Layer sprites
 * whose Render delegates read the current lists: tiles are drawn once, objects on each unpaused
 * frame and the life row every frame. Player data lives in PlayerState.Instance, and shots and
 * explosions live in static lists, so they outlive the scene. ChangeScene runs last and makes at
 * most one scene change per frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using WitchTravel3.Resource;

namespace WitchTravel3.Game
{
    /// <summary>
    /// ステージのシーン。MapDataが最後に読み込んだエリアを遊ぶ
    /// </summary>
    internal sealed class StageScene : Scene
    {
        private static class Const
        {
            internal const double WalkSpeed = 2.0;
            /// <summary>
            /// The value is negative because Y grows downward. With 0.5 gravity added in the same
            /// frame, a jump rises 7.5, 7.0 … 0.5 pixels: 15 frames and 60 pixels in all.
            /// </summary>
            internal const double JumpSpeed = -8.0;
            internal const double Gravity = 0.5;
            internal const double MaxFallSpeed = 8.0;
            internal const double ShotSpeed = 6.0;
            internal const double EnemyShotSpeed = 3.0;
            /// <summary>
            /// 画面内のエネミーが弾を撃つ間隔(フレーム)
            /// </summary>
            internal const int EnemyShotTime = 90;
            /// <summary>
            /// 爆発を見せるフレーム数
            /// </summary>
            internal const int BombTime = 20;
            internal const int EnemyScore = 100;
            /// <summary>
            /// 画面上のステータス行の高さ
            /// </summary>
            internal const double StatusHeight = 24.0;
        }

        /// <summary>
        /// 描画をRenderにまかせるスプライト。Refreshで次のフレームに描き直す
        /// </summary>
        private sealed class Layer : Sprite
        {
            /// <summary>
            /// Draw calls this directly, so it must be set before the first Refresh.
            /// </summary>
            internal Action<DrawingContext> Render;

            internal void Refresh() => ReDraw();

            protected override void Draw()
            {
                using (var dc = RenderOpen())
                {
                    Render(dc);
                }
            }
        }

        /// <summary>
        /// ステージ上のエネミー
        /// </summary>
        private sealed class Enemy
        {
            internal ImageResource Image;
            internal Point Point;
            /// <summary>
            /// 残りの体力。-1は倒れない
            /// </summary>
            internal int Life;
            /// <summary>
            /// Counts frames only while the enemy is on screen; MoveEnemies fires and resets it at
            /// EnemyShotTime.
            /// </summary>
            internal int ShotTime;

            internal Rect Rect => new Rect(Point, Image.ShowSize);
        }

        private readonly MapData map = MapData.Instance;
        private readonly PlayerState player = PlayerState.Instance;
        // エリアの座標で描くスプライト。カメラに合わせて動かす
        private readonly Sprite areaSprite = new Sprite();
        private readonly Layer objectLayer = new Layer();
        private readonly Layer lifeLayer = new Layer();
        private readonly BitmapSprite playerSprite = new BitmapSprite() { Resource = ImageResource.Player };
        private readonly TextSprite status = new TextSprite() { FontSize = 15, TextBrush = Brushes.White, Offset = new Vector(130, 2) };
        private readonly List<Enemy> enemies;
        private readonly List<MapObject<ItemList>> items;
        private readonly List<MapObject<TrapList>> traps;
        /// <summary>
        /// Kept after the keys are released, so shots go the way the player last walked.
        /// </summary>
        private BitmapSpriteDirection direction = BitmapSpriteDirection.Right;
        /// <summary>
        /// Vertical speed in pixels per frame, where negative is upward; it is zeroed whenever a
        /// vertical move hits a wall.
        /// </summary>
        private double fallSpeed;
        /// <summary>
        /// True only after a downward move was blocked in the previous frame; a jump requires it.
        /// </summary>
        private bool isOnGround;
        private bool isPause;

        /// <param name="playBGM">エリアのBGMを最初から鳴らすか。ドアで移るときは鳴らし続ける</param>
        internal StageScene(bool playBGM)
        {
            if (playBGM) BGMPlayer.Instance.Play(map.BGM);
            // Each map enemy becomes a new Enemy, so hits lower this scene's Life copy and not the
            // map data. Life starts from the enemy attribute's Number.
            enemies = map.EnemyList.Select(enemy => new Enemy()
            {
                Image = ObjectImage("Enemy", (int)enemy.Kind),
                Point = enemy.Point,
                Life = EnemyDataAttribute.Dict[enemy.Kind].Number
            }).ToList();
            // Copied into new lists, so taking an item removes it only from this scene and not
            // from MapData.ItemList.
            items = new List<MapObject<ItemList>>(map.ItemList);
            traps = new List<MapObject<TrapList>>(map.TrapList);
            InitField();
            InitStatus();
        }

        private void InitField()
        {
            // Tiles, goal and doors do not change while the scene lives, so this layer is
            // refreshed only here.
            var tiles = new Layer() { Render = RenderTiles };
            tiles.Refresh();
            objectLayer.Render = RenderObjects;
            areaSprite.Children.Add(tiles);
            areaSprite.Children.Add(objectLayer);
            areaSprite.Children.Add(playerSprite);
            Children.Add(areaSprite);
            // Places the camera before the first frame is shown.
            MoveCamera();
        }

        private void InitStatus()
        {
            lifeLayer.Render = RenderLife;
            Children.Add(lifeLayer);
            Children.Add(status);
        }

        /// <summary>
        /// Static cache shared by every StageScene, keyed by field name such as Enemy2.
        /// </summary>
        private static readonly Dictionary<string, ImageResource> images = new Dictionary<string, ImageResource>();

        /// <summary>
        /// 「Enemy」+番号のように、フィールド名から画像を探す。探すのは名前ごとに一度だけ
        /// </summary>
        private static ImageResource ObjectImage(string name, int number)
        {
            var key = name + number;
            // GetField finds a public static field of ImageResource with exactly this name;
            // storing the result means reflection runs once per key.
            if (!images.ContainsKey(key)) images.Add(key, (ImageResource)typeof(ImageResource).GetField(key).GetValue(null));
            return images[key];
        }

        private static Rect ObjectRect<T>(string name, MapObject<T> obj) where T : struct
        {
            // Convert.ToInt32 turns the enum Kind into its number for the field name, so trap kind
            // 1 looks up Trap1.
            return new Rect(obj.Point, ObjectImage(name, Convert.ToInt32(obj.Kind)).ShowSize);
        }

        /// <summary>
        /// 表示サイズの分だけ画像を描く
        /// </summary>
        private static void DrawImage(DrawingContext dc, ImageResource image, Point point)
        {
            dc.PushClip(new RectangleGeometry(new Rect(point, image.ShowSize)));
            // The whole image is drawn at point, but the clip keeps only the ShowSize part at its
            // top-left.
            dc.DrawImage(image.Image, new Rect(point.X, point.Y, image.Image.PixelWidth, image.Image.PixelHeight));
            dc.Pop();
        }

        /// <summary>
        /// 辺が接しているだけなら重ならない
        /// </summary>
        private static bool Overlaps(Rect a, Rect b) => a.Left < b.Right && b.Left < a.Right && a.Top < b.Bottom && b.Top < a.Bottom;

        private static Point Center(Rect rect) => new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);

        /// <summary>
        /// 中心がcenterに来るように画像を置く左上の位置
        /// </summary>
        private static Point CenteredAt(Point center, ImageResource image) => new Point(center.X - image.ShowWidth / 2.0, center.Y - image.ShowHeight / 2.0);

        private Rect PlayerRect => new Rect((Point)player.Point, ImageResource.Player.ShowSize);

        private Rect AreaRect => new Rect(0, 0, map.Width * map.TileWidth, map.Height * map.TileHeight);

        /// <summary>
        /// areaSprite.X and Y hold the negated camera offset, with the status row added to Y.
        /// Negating them back gives the view's top-left in area coordinates, below the status row.
        /// </summary>
        private Rect ViewRect => new Rect(-areaSprite.X, Const.StatusHeight - areaSprite.Y, Program.WindowWidth, Program.WindowHeight - Const.StatusHeight);

        /// <summary>
        /// ニードル・スピンソー・ドロップハンマーは触れるとライフが減る。ほかの罠は壁と同じ
        /// </summary>
        private static bool IsDamageTrap(TrapList kind) => kind == TrapList.Needle || kind == TrapList.SpinSow || kind == TrapList.DropHammer;

        /// <summary>
        /// In each cell the back chip is drawn before the wall chip; the goal and doors are drawn
        /// after all tiles.
        /// </summary>
        private void RenderTiles(DrawingContext dc)
        {
            for (int x = 0; x < map.Width; x++)
            {
                for (int y = 0; y < map.Height; y++)
                {
                    RenderChip(dc, map.Back[x, y], x, y);
                    RenderChip(dc, map.Wall[x, y], x, y);
                }
            }
            if (map.Other.End.HasValue) DrawImage(dc, ImageResource.Goal, map.Other.End.Value);
            foreach (var door in map.Other.Door) DrawImage(dc, ImageResource.Door, door.Point);
        }

        /// <summary>
        /// 0はなし、nはMapChip(n-1)。画像のないマップチップは描かない
        /// </summary>
        private void RenderChip(DrawingContext dc, int number, int x, int y)
        {
            if (number == 0) return;
            // Chip numbers start at 1, so number 5 uses the field MapChip4.
            var chip = ObjectImage("MapChip", number - 1);
            if (chip != null) DrawImage(dc, chip, new Point(x * map.TileWidth, y * map.TileHeight));
        }

        private void RenderObjects(DrawingContext dc)
        {
            foreach (var trap in traps) DrawImage(dc, ObjectImage("Trap", (int)trap.Kind), trap.Point);
            foreach (var item in items) DrawImage(dc, ObjectImage("Item", (int)item.Kind), item.Point);
            foreach (var enemy in enemies)
            {
                // 画像は左向き。プレイヤーが右にいれば裏返す
                var flip = player.Point.X > enemy.Point.X ? -1 : 1;
                // An X scale of -1 around the enemy's center X mirrors it in place without
                // shifting it.
                dc.PushTransform(new ScaleTransform(flip, 1, Center(enemy.Rect).X, 0));
                DrawImage(dc, enemy.Image, enemy.Point);
                dc.Pop();
            }
            foreach (var shot in ShotState.PlayerList.Concat(ShotState.EnemyList)) DrawImage(dc, shot.Image, (Point)shot.Point);
            foreach (var bomb in BombState.List) DrawImage(dc, ImageResource.Explosion, CenteredAt(bomb.Center, ImageResource.Explosion));
        }

        private void RenderLife(DrawingContext dc)
        {
            // Life icons sit 22 pixels apart starting at x 2; with Life 5 they are at x 2, 24, 46,
            // 68 and 90.
            for (int i = 0; i < player.Life; i++) DrawImage(dc, ImageResource.Life, new Point(2 + i * 22, 2));
        }

        protected override void TimerEvent()
        {
            // Pause toggles only on the first frame of a press, so holding the key does not flip
            // it every frame.
            if (WPFKeyState.UseKeyList[UseKey.PauseKey].KeyPressEvent() == KeyPressState.StartPress) isPause = !isPause;
            if (!isPause)
            {
                // Order matters. Shots, hits and contact use the player's new position. SafeTime
                // is lowered after TouchObjects, so a hit taken this frame leaves 59 frames.
                MovePlayer();
                MoveShots();
                MoveEnemies();
                TouchObjects();
                // Each explosion loses one frame and is dropped once it reaches 0.
                foreach (var bomb in BombState.List) bomb.Time--;
                BombState.List.RemoveAll(bomb => bomb.Time <= 0);
                if (player.SafeTime > 0) player.SafeTime--;
                objectLayer.Refresh();
                MoveCamera();
            }
            // Status and scene changes still run while paused, so the PAUSE text appears.
            ShowStatus();
            // 場面の切り替えは最後に一つだけ
            ChangeScene();
        }

        private void MovePlayer()
        {
            var keys = WPFKeyState.UseKeyList;
            // Holding left and right together walks left and then right, so the player stays put
            // and faces right.
            if (keys[UseKey.LeftKey].KeyPressEvent() != KeyPressState.Not) Walk(BitmapSpriteDirection.Left, -Const.WalkSpeed);
            if (keys[UseKey.RightKey].KeyPressEvent() != KeyPressState.Not) Walk(BitmapSpriteDirection.Right, Const.WalkSpeed);
            // isOnGround comes from the previous frame's vertical move, so a jump can start only
            // while standing.
            if (keys[UseKey.OkayKey].KeyPressEvent() == KeyPressState.StartPress && isOnGround) fallSpeed = Const.JumpSpeed;
            if (keys[UseKey.CancelKey].KeyPressEvent() == KeyPressState.StartPress) Fire();

            // Gravity is added even on the ground. A standing player tries to move down 0.5, is
            // blocked, and so gets isOnGround again.
            fallSpeed = Math.Min(Const.MaxFallSpeed, fallSpeed + Const.Gravity);
            isOnGround = false;
            if (!Move(new Vector(0, fallSpeed)))
            {
                // 落ちて壁に当たれば着地、上がって当たれば頭を打つ
                isOnGround = fallSpeed > 0;
                fallSpeed = 0;
            }

            // Offset copies the position, so the sprite shows wherever Move left the player.
            playerSprite.Offset = player.Point;
            // 向きは画像の行(0が左、1が右)
            if (playerSprite.FrameCountY != (int)direction) playerSprite.FrameCountY = (int)direction;
            // 無敵の間は薄く
            playerSprite.Opacity = player.SafeTime > 0 ? 0.5 : 1.0;
        }

        private void Walk(BitmapSpriteDirection to, double step)
        {
            direction = to;
            Move(new Vector(step, 0));
        }

        /// <summary>
        /// 1ドットずつ動かし、壁に当たったらそこで止まる
        /// </summary>
        /// <returns>壁に当たったらfalse</returns>
        private bool Move(Vector step)
        {
            // The step is split into ceil(length) pieces of at most one pixel: (0, 8) gives 8
            // moves of 1, and (0, 0.5) gives one move of 0.5. A zero step makes no moves and
            // returns true. The player stops at the last free piece.
            var count = (int)Math.Ceiling(step.Length);
            for (int i = 0; i < count; i++)
            {
                var next = player.Point + step / count;
                if (IsWall(new Rect((Point)next, ImageResource.Player.ShowSize))) return false;
                player.Point = next;
            }
            return true;
        }

        /// <summary>
        /// 壁のマップチップか、固い罠に重なるか
        /// </summary>
        private bool IsWall(Rect rect)
        {
            // Ceiling minus one keeps an edge lying on a whole pixel inside: a 16-wide rect at x 0
            // tests x 15, which stays in tile 0 of 16-pixel tiles. Only the four corners are
            // tested against tiles.
            var right = Math.Ceiling(rect.Right) - 1;
            var bottom = Math.Ceiling(rect.Bottom) - 1;
            return IsWallTile(rect.Left, rect.Top) || IsWallTile(right, rect.Top) || IsWallTile(rect.Left, bottom) || IsWallTile(right, bottom)
                || traps.Any(trap => !IsDamageTrap(trap.Kind) && Overlaps(rect, ObjectRect("Trap", trap)));
        }

        private bool IsWallTile(double x, double y)
        {
            // Floor keeps negative coordinates outside the map: x -1 gives tile -1, which counts
            // as wall.
            int tileX = (int)Math.Floor(x / map.TileWidth);
            int tileY = (int)Math.Floor(y / map.TileHeight);
            // エリアの左右は壁。上下は開いていて、下に落ちるとミス
            if (tileX < 0 || tileX >= map.Width) return true;
            if (tileY < 0 || tileY >= map.Height) return false;
            return map.Wall[tileX, tileY] != 0;
        }

        /// <summary>
        /// 向いている方へ弾を撃つ
        /// </summary>
        private void Fire()
        {
            var image = ImageResource.PlayerShot0;
            // The shot starts centered on the player and moves ShotSpeed pixels per frame in the
            // facing direction.
            var sign = direction == BitmapSpriteDirection.Right ? 1 : -1;
            ShotState.PlayerList.Add(new ShotState()
            {
                Image = image,
                Point = (Vector)CenteredAt(Center(PlayerRect), image),
                Speed = new Vector(sign * Const.ShotSpeed, 0)
            });
        }

        private void MoveShots()
        {
            // All shots move first. Shots in walls or fully outside the area are then removed, and
            // only the remaining shots are tested for hits.
            foreach (var shot in ShotState.PlayerList.Concat(ShotState.EnemyList)) shot.Point += shot.Speed;
            // 壁かエリアの外で消える
            ShotState.PlayerList.RemoveAll(IsShotEnd);
            ShotState.EnemyList.RemoveAll(IsShotEnd);
            // 当たった弾も消える
            ShotState.PlayerList.RemoveAll(shot => HitEnemy(shot.Rect));
            // Several enemy shots hitting in one frame are all removed, but they cause a single
            // Damage call.
            if (ShotState.EnemyList.RemoveAll(shot => Overlaps(shot.Rect, PlayerRect)) > 0) player.Damage();
        }

        /// <summary>
        /// A shot only partly outside the area is kept; it ends once it no longer overlaps the area
        /// at all.
        /// </summary>
        private bool IsShotEnd(ShotState shot) => IsWall(shot.Rect) || !Overlaps(shot.Rect, AreaRect);

        /// <summary>
        /// 弾が当たったエネミーの体力を一つ減らす。0で倒れて爆発し、スコアが増える
        /// </summary>
        /// <returns>当たったらtrue</returns>
        private bool HitEnemy(Rect shot)
        {
            // A player shot hits only the first enemy it overlaps, in list order.
            var enemy = enemies.FirstOrDefault(e => Overlaps(shot, e.Rect));
            // Only a positive Life counts down: Life 3 takes three hits, and the third removes the
            // enemy, while -1 never changes. The shot is used up in either case.
            if (enemy == null) return false;
            // 体力-1のエネミーは倒れない
            if (enemy.Life > 0 && --enemy.Life == 0)
            {
                enemies.Remove(enemy);
                BombState.List.Add(new BombState() { Center = Center(enemy.Rect), Time = Const.BombTime });
                player.Score += Const.EnemyScore;
            }
            return true;
        }

        /// <summary>
        /// 画面内のエネミーは、ときどきプレイヤーに向けて撃つ
        /// </summary>
        private void MoveEnemies()
        {
            var view = ViewRect;
            var image = ImageResource.EnemyShot0;
            // Only enemies overlapping the view advance their timer; the others keep their count
            // until they come on screen.
            foreach (var enemy in enemies.Where(e => Overlaps(e.Rect, view)))
            {
                if (++enemy.ShotTime < Const.EnemyShotTime) continue;
                enemy.ShotTime = 0;
                // The shot speed is the normalized direction times EnemyShotSpeed: a player 30 to
                // the right and 40 below gives (0.6, 0.8) * 3 = (1.8, 2.4) per frame.
                var way = Center(PlayerRect) - Center(enemy.Rect);
                way.Normalize();
                ShotState.EnemyList.Add(new ShotState()
                {
                    Image = image,
                    Point = (Vector)CenteredAt(Center(enemy.Rect), image),
                    Speed = way * Const.EnemyShotSpeed
                });
            }
        }

        /// <summary>
        /// エネミーと痛い罠に触れるとライフが減り、アイテムに触れると取る
        /// </summary>
        private void TouchObjects()
        {
            var rect = PlayerRect;
            // Touching several enemies or damage traps still calls Damage once, and SafeTime then
            // blocks further hits for 60 frames.
            if (enemies.Any(enemy => Overlaps(enemy.Rect, rect))
                || traps.Any(trap => IsDamageTrap(trap.Kind) && Overlaps(ObjectRect("Trap", trap), rect)))
            {
                player.Damage();
            }
            // ToList takes a snapshot, so items can be removed from the list inside the loop.
            foreach (var item in items.Where(i => Overlaps(ObjectRect("Item", i), rect)).ToList())
            {
                items.Remove(item);
                // Passes this area's number and the item's position, which a ContinuePoint item
                // turns into the restart place.
                player.TakeItem(item.Kind, map.Area, item.Point);
            }
        }

        /// <summary>
        /// エリアが画面より大きければ、プレイヤーが画面の中心に来るように動かす
        /// </summary>
        private void MoveCamera()
        {
            // The camera follows the player's top-left corner, clamped so the view stays inside
            // the area.
            areaSprite.X = -Follow(player.Point.X, AreaRect.Width, Program.WindowWidth);
            areaSprite.Y = Const.StatusHeight - Follow(player.Point.Y, AreaRect.Height, Program.WindowHeight - Const.StatusHeight);
        }

        /// <summary>
        /// For example, an area 1280 wide, a view 640 wide and player X 900 give 900 - 320 = 580,
        /// below the limit of 640, so the view starts at 580. If the area is narrower than the
        /// view, the limit is negative and the result becomes 0.
        /// </summary>
        private static double Follow(double point, double areaSize, double viewSize) => Math.Max(0, Math.Min(areaSize - viewSize, point - viewSize / 2));

        private void ShowStatus()
        {
            lifeLayer.Refresh();
            // Magic is shown by its enum member name.
            status.Text = "残り " + player.Rest + "  スコア " + player.Score + "  魔法 " + player.Magic + (isPause ? "  PAUSE" : "");
        }

        private void ChangeScene()
        {
            // 下に落ちるかライフが0でミス。残機がなければゲームオーバー
            if (player.Point.Y >= AreaRect.Height || player.Life <= 0)
            {
                // Falling off means the player's top edge is at or below the area's bottom. Miss
                // uses up one life first, and the game-over scene follows only when none is left.
                Display.Instance.Scene = player.Miss() ? (Scene)new MissScene() : new GameOverScene();
            }
            else if (map.Other.End.HasValue && Overlaps(new Rect(map.Other.End.Value, ImageResource.Goal.ShowSize), PlayerRect))
            {
                // The goal is checked only when there was no miss this frame; the else chain
                // allows one scene change per frame.
                Display.Instance.Scene = new StageClearScene();
            }
            else if (!isPause && WPFKeyState.UseKeyList[UseKey.UpKey].KeyPressEvent() == KeyPressState.StartPress)
            {
                EnterDoor();
            }
        }

        /// <summary>
        /// ドアの前なら、行き先のエリアの開始位置へ。BGMは鳴らし続ける
        /// </summary>
        private void EnterDoor()
        {
            var door = map.Other.Door.FirstOrDefault(d => Overlaps(new Rect(d.Point, ImageResource.Door.ShowSize), PlayerRect));
            // Load fails when the target area's file is missing, and the player then stays put. On
            // success, MapData.Instance already holds the new area before the new scene reads it.
            if (door == null || !map.Load(StageSelectScene.NowSelectNum, door.Area)) return;
            // The start index picks from the new area's start points, which are read after Load.
            player.Point = (Vector)map.Other.StartPoint[door.Start];
            // The shot and explosion lists are static and would otherwise carry over into the new
            // area.
            ShotState.PlayerList.Clear();
            ShotState.EnemyList.Clear();
            BombState.List.Clear();
            Display.Instance.Scene = new StageScene(false);
        }
    }
}
