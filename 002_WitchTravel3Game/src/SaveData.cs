/*
 * Writes PlayData.Instance to a file through DataContractSerializer and reads it back into that
 * singleton. Save wraps the singleton in a new SaveData, the type the serializer handles. Load
 * returns false when the file is missing and leaves the current data as it is.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.IO;
using WitchTravel3.Resource;

namespace WitchTravel3.Game
{
	[DataContract]
	sealed class SaveData
	{
		private const string fileName = @"data.xml";
		[DataMember]
		internal PlayData playData;

		private SaveData() { }

		/// <summary>
		/// セーブファイル（XMLファイル）をプレイデータから出力
		/// </summary>
		internal static void Save()
		{
			// FileMode.Create replaces any existing file, so each save overwrites the last one
			// completely.
			using ( FileStream fs = new FileStream( fileName, FileMode.Create ) )
			{
				DataContractSerializer ser = new DataContractSerializer( typeof( SaveData ) );
				SaveData data = new SaveData();
				data.playData = PlayData.Instance;
				ser.WriteObject( fs, data );
			}
		}
		/// <summary>
		/// セーブファイル（XMLファイル）からプレイデータを入力
		/// </summary>
		/// <returns><c>true</c>なら入力成功</returns>
		internal static bool Load()
		{
			if ( File.Exists( fileName ) )
			{
				using ( FileStream fs = new FileStream( fileName, FileMode.Open ) )
				{
					DataContractSerializer ser = new DataContractSerializer( typeof( SaveData ) );
					SaveData data = ser.ReadObject( fs ) as SaveData;
					// The loaded PlayData is built without its constructor, so only its Flags come
					// from the file; CanEnter rebuilds its rule cache on first use.
					PlayData.Instance = data.playData;
				}
				return true;
			}
			else
			{
				return false;
			}
		}



	}
}
