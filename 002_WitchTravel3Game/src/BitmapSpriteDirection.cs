/*
 * Declares the two facing directions, left and right, for a sprite image.
 */
namespace WitchTravel3.Game
{
    // プレイヤーの絵の向き
    enum BitmapSpriteDirection
    {
        Left, Right
    }
}
