/*
 * Adds a text format, plain or html, and a current text to the base value setting. The format
 * travels as one extra tab-separated field, which ToString appends and Parse reads back, or it
 * comes from the container value named Format.
 */
using System;
using System.Globalization;

namespace Solrovan.Plugins {
	public class SettingItem : D3API.Generic.ValueSettingItem {
		public enum EValueTextFormat {
			plain,//プレーンテキスト
			html,//画像など含むリッチテキスト
		}

		/// <summary>
		/// 値の形式
		/// </summary>
		public EValueTextFormat Format = EValueTextFormat.plain;
		/// <summary>
		/// 値
		/// </summary>
		public string CurrentText;

		public void Copy( SettingItem target_item ) {
			base.Copy( target_item );
			target_item.Format = this.Format;
		}

		public SettingItem Clone() {
			return (SettingItem) this.MemberwiseClone();
		}

		public override void Parse( string text ) {
			// An exception from either step is swallowed, so a bad format name leaves Format as it
			// was.
			try {
				base.Parse( text, false );
				this.Format = (EValueTextFormat) Enum.Parse( typeof( EValueTextFormat ), Params[Index_Format] );
			} catch( Exception ) {
			}
		}

		public override string ToString() {
			string text = base.ToString();
			//後ろに追加
			text += string.Format( CultureInfo.InvariantCulture, "\t{0}", Format.ToString() );
			return text;
		}

		public override void AppendFromContainer( Solrovan.IValueContainer container ) {
			if( container == null ) {
				return;
			}
			base.AppendFromContainer( container );
			this.Format = (EValueTextFormat) Enum.Parse( typeof( EValueTextFormat ), GetValueText( container, "Format" ) );

		}

		private const int Index_Format = ( Index_Connector + 1 );

	}
}
