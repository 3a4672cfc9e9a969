/*
 * Holds the fixed values shared by the updater classes: registry paths and value names,
 * install-relative paths built with Path.DirectorySeparatorChar, the supported versions, resource
 * name fragments, the system.js regex and suffix, and the user messages. Every field is static
 * readonly, so the initializers run in declaration order.
 */
using System;
using System.IO;

namespace LanviNo
{
    class RccConstants
    {
        public static readonly String TOOL_NAME = "RCC 証明書期限更新ツール";
  
        public static readonly String PRODUCT_NAME = "RALVIRIX Conference Center";

        /// <summary>
        /// Opened beneath Registry.LocalMachine; Wow6432Node is the 32-bit registry view on 64-bit
        /// Windows.
        /// </summary>
        public static readonly String REGISTRY_FUNCTIONMIX_KEY_NAME = 
            @"SOFTWARE\Wow6432Node\RALVIRIX\RALVIRIX Conference Center\FunctionMix";

        public static readonly String REGISTRY_MTGSVR_KEY_NAME =
            @"SOFTWARE\Wow6432Node\RALVIRIX\RALVIRIX Conference Center\IS\ChangeReg\MtgSvr";

        public static readonly String REGISTRY_VERSION_KEY =
            @"SOFTWARE\Wow6432Node\RALVIRIX\RALVIRIX Conference Center\IS\Common\Information\Block\{18CB395C-48D7-4238-A583-CC4D2DBCCF5F}\Version";

        public static readonly String REGISTRY_INSTALLDIR_NAME = "InstallDir";

        public static readonly String REGISTRY_SKYPDF_NAME = "$$$$$12$$$$$";

        public static readonly String KEYSTORE_NAME = "keystore";

        /// <summary>
        /// Must stay below KEYSTORE_NAME. If it came first, the initializer would concatenate a
        /// null name and the path would end in a separator.
        /// </summary>
        public static readonly String OPENFIRE_KEYSTORE_PATH = "openfire" + Path.DirectorySeparatorChar + "resources" + Path.DirectorySeparatorChar + "security" + Path.DirectorySeparatorChar + KEYSTORE_NAME;

        public static readonly String TOMCAT_KEYSTORE_PATH = "Apache Software Foundation" + Path.DirectorySeparatorChar + "Tomcat 7.0" + Path.DirectorySeparatorChar + "conf" + Path.DirectorySeparatorChar + KEYSTORE_NAME;

        /// <summary>
        /// Contains the "Apache2.4" segment that KeyStoreUpdater rewrites to "2.2" when the file is
        /// missing.
        /// </summary>
        public static readonly String SYSTEM_JS_PATH = "Apache Software Foundation" + Path.DirectorySeparatorChar + "Apache2.4" + Path.DirectorySeparatorChar + "htdocs" + Path.DirectorySeparatorChar + "rcc" + Path.DirectorySeparatorChar + "common" + Path.DirectorySeparatorChar + "js" + Path.DirectorySeparatorChar + "i18n" + Path.DirectorySeparatorChar + "system.js";

        /// <summary>
        /// Compared by exact string equality with the registry "version" value.
        /// </summary>
        public static readonly String[] AVAILABLE_VERSIONS = { "1.3.5.0", "1.4.0.0", "1.4.1.0" };

        public static readonly String MANIFEST_OPENFIRE_KEYSTORE_NAME = "openfire.keystore";

        public static readonly String MANIFEST_TOMCAT_KEYSTORE_NAME = "tomcat.keystore";

        /// <summary>
        /// Nine characters long; SystemJs skips past them to reach the V of the version value.
        /// </summary>
        public static readonly String VERSION_KEY = "version:\"";

        /// <summary>
        /// Matches a line such as version:"V1.4.0.0.E". SystemJs derives its already-updated
        /// pattern by inserting \.a after the bracket class.
        /// </summary>
        public static readonly String VERSION_PATTERN = @".*version:""V1\.[0-9]\.[0-9]\.[0-9]\.[D|E].*";

        public static readonly String UPDATE_VERSION_SUFFIX = ".a";

        public static readonly String MSG_BEGIN = "証明書の期限更新を開始します。";

        public static readonly String MSG_OPENFIRE_DONE = "Openfireの証明書を更新しました。";

        public static readonly String MSG_TOMCAT_DONE = "Tomcatの証明書を更新しました。";

        public static readonly String MSG_VERSION_DONE = "バージョンを更新しました。";

        public static readonly String MSG_SUCCESS = "証明書の期限更新に成功しました。";

        public static readonly String MSG_NEED_TO_RESTART =
@"証明書期限の更新の反映にはRICOH Conference Centerの再起動が必要です。

管理者マニュアルの「RALVIRIX Conference Centerの自動再起動」が設定されている場合、夜間に再起動されるため手動での再起動は不要です。

手動で再起動を行う場合は以降の手順を実行してください。
通常は５分程度で終わりますが、再起動中はRICOH Conference Centerの全機能が利用できなくなるのでご注意ください。

  1.スタートメニューの全てのプログラムから、
     [RALVIRIX Conference Center] - [ｻｰﾋﾞｽ停止]を実施します。
  2.「RALVIRIX Conference Center stopped successfully.」のダイアログが
     出たら、スタートメニューの全てのプログラムから、
     [RALVIRIX Conference Center] - [ｻｰﾋﾞｽ起動] を実施します。";

        public static readonly String MSG_FAILURE = "証明書の期限更新に失敗しました。";

        /// <summary>
        /// Relies on PRODUCT_NAME being declared, and so initialized, earlier.
        /// </summary>
        public static readonly String MSG_RCC_DOES_NOT_EXISTS = PRODUCT_NAME + "が見つかりません。";

        public static readonly String MSG_VERSION_DOES_NOT_EXISTS = "バージョンの定義ファイルが見つかりません。";

        public static readonly String MSG_DO_NOT_NEED_TO_UPDATE = "お使いのバージョンは証明書の期限更新が必要ありません。";

        public static readonly String MSG_FAILED_TO_UPDATE_VERSION = "バージョンの更新に失敗しました。";
    }
}
