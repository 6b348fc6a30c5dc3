/*
 * Fills three list boxes with numbered enemy, item and trap names taken from enum-keyed attribute
 * dictionaries, and on selection draws a preview of the matching image resource and shows its
 * display size. The constructor fills every list first and then attaches the selection handlers.
 * Each list position maps into ImageResource's static image fields through a fixed start offset,
 * so list order and field order must agree. One clip geometry is shared by all redraws.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WitchTravel3.Resource;

namespace WitchTravel3.MapDesign
{
   using System.Reflection;

   sealed partial class MapObjectDataWindow : Window
   {
      /// <summary>
      /// Reused on every selection; its Rect is reset to the selected image's ShowSize before each
      /// redraw.
      /// </summary>
      private readonly RectangleGeometry imageClip = new RectangleGeometry();

      internal MapObjectDataWindow()
      {
         InitializeComponent();
         this.EnemyListInit();
         this.ItemListInit();
         this.TrapListInit();
         this.EnemyListEventSet();
         this.ItemListEventSet();
         this.TrapListEventSet();
      }

      private void EnemyListInit()
      {
         this.ListInit(EnemyDataAttribute.Dict, this.EnemyList);
      }

      private void ItemListInit()
      {
         this.ListInit(ItemNameAttribute.Dict, this.ItemList);
      }

      private void TrapListInit()
      {
         this.ListInit(TrapNameAttribute.Dict, this.TrapList);
      }

      private void EnemyListEventSet()
      {
         this.EnemyList.SelectionChanged +=
            (sender, e) => this.ListEventSet(ImageResource.EnemyImageNo, this.EnemyList);
      }

      private void ItemListEventSet()
      {
         this.ItemList.SelectionChanged +=
            (sender, e) => this.ListEventSet(ImageResource.ItemImageNo, this.ItemList);
      }

      private void TrapListEventSet()
      {
         this.TrapList.SelectionChanged +=
            (sender, e) => this.ListEventSet(ImageResource.TrapImageNo, this.TrapList);
      }

      private void ListEventSet(int startIndex, ListBox lb)
      {
         // The field index is a fixed start offset plus the list position, so each list must match
         // the order of the public static image fields in ImageResource (its constants left out);
         // a SelectedIndex of -1 would fetch the field before the range.
         var field =
            Array.FindAll(typeof(ImageResource).GetFields(BindingFlags.Static | BindingFlags.Public), f => !f.IsLiteral)[startIndex + lb.SelectedIndex];
         var imageData = field.GetValue(null) as ImageResource;

         // The clip starts at the origin, so only the top-left ShowSize region of the image stays
         // visible.
         this.imageClip.Rect = new Rect(default(Point), imageData.ShowSize);

         using(var dc = this.ImageDrawing.Open())
         {
            // Fills the whole viewer area in wheat as the backdrop behind the clipped image.
            dc.DrawRectangle(Brushes.Wheat, null, new Rect(0, 0, this.ImageViewer.Width, this.ImageViewer.Height));
            dc.PushClip(this.imageClip);
            // Draws at full pixel size and lets the clip trim it, e.g. a 96x32 image with ShowSize
            // 32x32 shows only its left 32x32 part.
            dc.DrawImage(imageData.Image, new Rect(0, 0, imageData.Image.PixelWidth, imageData.Image.PixelHeight));
            dc.Pop();
         }

         this.ImageWidth.Text = imageData.ShowWidth.ToString();
         this.ImageHeight.Text = imageData.ShowHeight.ToString();
      }
      
      /// <summary>
      /// Adds one entry per enum member in Enum.GetNames order; every member needs a key in dict,
      /// or the indexer throws.
      /// </summary>
      private void ListInit<TEnum, TAtt>(Dictionary<TEnum, TAtt> dict, ListBox lb)
         where TEnum : struct
         where TAtt : NameAttribute
      {
         var type = typeof(TEnum);
         var names = Enum.GetNames(type);

         for(int i = 0; i < names.Length; i++)
         {
            var text = "";

            if(i < 10)
            {
               text = "0";
            }
               
            text += i + "番　";
            // Parses the name back into the enum value to look up its attribute's Name.
            text += dict[(TEnum)Enum.Parse(type, names[i])].Name;

            lb.Items.Add(text);
         }
      }
   }
}
