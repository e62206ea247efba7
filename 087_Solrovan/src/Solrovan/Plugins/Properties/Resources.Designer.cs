namespace Solrovan.Plugins.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Solrovan.Plugins.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   このリソース クラスを使用して、すべての資源参照の現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        ///   このプロパティを使うと、1 つのアプリケーションの複数言語サポートのためのセットアップが簡単になります。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///    ローカライズされた画像 backcolor.bmp に類似した System.Drawing.Bitmap 型の参照を検索します。
        /// </summary>
        internal static System.Drawing.Bitmap backcolor {
            get {
                object obj = ResourceManager.GetObject("backcolor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///    ローカライズされた画像 bold.bmp に類似した System.Drawing.Bitmap 型の参照を検索します。
        /// </summary>
        internal static System.Drawing.Bitmap bold {
            get {
                object obj = ResourceManager.GetObject("bold", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///    ローカライズされた画像 cj.jpg に類似した System.Drawing.Bitmap 型の参照を検索します。
        /// </summary>
        internal static System.Drawing.Bitmap cj {
            get {
                object obj = ResourceManager.GetObject("cj", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///    ローカライズされた画像 color.bmp に類似した System.Drawing.Bitmap 型の参照を検索します。
        /// </summary>
        internal static System.Drawing.Bitmap color {
            get {
                object obj = ResourceManager.GetObject("color", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///    ローカライズされた画像 fj.jpg に類似した System.Drawing.Bitmap 型の参照を検索します。
        /// </summary>
        internal static System.Drawing.Bitmap fj {
            get {
                object obj = ResourceManager.GetObject("fj", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///    ローカライズされた画像 image.bmp に類似した System.Drawing.Bitmap 型の参照を検索します。
        /// </summary>
        internal static System.Drawing.Bitmap image {
            get {
                object obj = ResourceManager.GetObject("image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///    ローカライズされた画像 indent.bmp に類似した System.Drawing.Bitmap 型の参照を検索します。
        /// </summary>
        internal static System.Drawing.Bitmap indent {
            get {
                object obj = ResourceManager.GetObject("indent", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///    ローカライズされた画像 italic.bmp に類似した System.Drawing.Bitmap 型の参照を検索します。
        /// </summary>
        internal static System.Drawing.Bitmap italic {
            get {
                object obj = ResourceManager.GetObject("italic", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///    ローカライズされた画像 link.bmp に類似した System.Drawing.Bitmap 型の参照を検索します。
        /// </summary>
        internal static System.Drawing.Bitmap link {
            get {
                object obj = ResourceManager.GetObject("link", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///    ローカライズされた画像 lj.jpg に類似した System.Drawing.Bitmap 型の参照を検索します。
        /// </summary>
        internal static System.Drawing.Bitmap lj {
            get {
                object obj = ResourceManager.GetObject("lj", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Connection has been established.Send operation is available. に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string msg_ConnectionEstablished {
            get {
                return ResourceManager.GetString("msg_ConnectionEstablished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Connection has not been established.Send operation is unavailable. に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string msg_ConnectionNotEstablished {
            get {
                return ResourceManager.GetString("msg_ConnectionNotEstablished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Delete selected items ? に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string msg_DeleteSelectedItems {
            get {
                return ResourceManager.GetString("msg_DeleteSelectedItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///    ローカライズされた文字列 Parameter is not set. に類似した文字列を検索します。
        /// </summary>
        internal static string msg_ParamsIsNotSet {
            get {
                return ResourceManager.GetString("msg_ParamsIsNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Value is already used. Input new value. に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string msg_ValueNameIsUsed {
            get {
                return ResourceManager.GetString("msg_ValueNameIsUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///    ローカライズされた画像 ol.bmp に類似した System.Drawing.Bitmap 型の参照を検索します。
        /// </summary>
        internal static System.Drawing.Bitmap ol {
            get {
                object obj = ResourceManager.GetObject("ol", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///    ローカライズされた画像 outdent.bmp に類似した System.Drawing.Bitmap 型の参照を検索します。
        /// </summary>
        internal static System.Drawing.Bitmap outdent {
            get {
                object obj = ResourceManager.GetObject("outdent", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Question に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Question {
            get {
                return ResourceManager.GetString("Question", resourceCulture);
            }
        }
        
        /// <summary>
        ///    ローカライズされた画像 rj.jpg に類似した System.Drawing.Bitmap 型の参照を検索します。
        /// </summary>
        internal static System.Drawing.Bitmap rj {
            get {
                object obj = ResourceManager.GetObject("rj", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///    ローカライズされた画像 underscore.bmp に類似した System.Drawing.Bitmap 型の参照を検索します。
        /// </summary>
        internal static System.Drawing.Bitmap underscore {
            get {
                object obj = ResourceManager.GetObject("underscore", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///    ローカライズされた画像 uol.bmp に類似した System.Drawing.Bitmap 型の参照を検索します。
        /// </summary>
        internal static System.Drawing.Bitmap uol {
            get {
                object obj = ResourceManager.GetObject("uol", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Warning に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
    }
}
