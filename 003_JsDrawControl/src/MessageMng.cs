/*
 * Looks up message text by id, separately for exception messages and screen messages, then fills
 * in {0}-style placeholders. Each table is loaded lazily on first use from the embedded resource
 * JsDrawControl.Message.xml. Loading reads the ExpMessage or UIMessage child elements of the root,
 * keyed by their id attribute. An id that is not found is used as the message text itself, so
 * callers always get a string back.
 */
using System;
using System.Collections.Generic;
using JsDrawControl;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace JsDrawControl
{
    /// <summary>
    /// メッセージ管理クラス
    /// </summary>
    static class MessageMng
    {
        #region プロパティ

        /// <summary>システムから通知される例外メッセージ</summary>
        private static Dictionary<string, string> _expMessage;
        /// <summary>画面に表示するメッセージ</summary>
        private static Dictionary<string, string> _uiMessage;


        #endregion

        #region メッセージ通知メソッド


        /// <summary>
        /// システムメッセージ取得
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <param name="param">置換文字列</param>
        /// <returns>メッセージ文字列</returns>
        internal static string GetExpMessage(string id, params object[] param)
        {
            // The table is assigned before loading and never reloaded. If loading fails part way,
            // the entries read so far are kept and every other id falls back to itself.
            if (_expMessage == null)
            {
                _expMessage = new Dictionary<string, string>();
                try
                {
                    //リソースからメッセージを作成
                    Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
                    // A missing resource, an XML error, an element without an id attribute or a
                    // duplicate id throws inside this block, and the empty catch swallows it.
                    using (Stream sm = asm.GetManifestResourceStream("JsDrawControl.Message.xml"))
                    {
                        XmlReader rd = XmlReader.Create(sm);
                        var data = XElement.Load(rd).Elements("ExpMessage");
                        foreach (XElement xele in data)
                        {
                            string key = xele.Attribute("id").Value;
                            _expMessage.Add(key, xele.Value);
                        }
                    }
                }
                catch
                {
                }
            }
            // Example: an id absent from the table, such as "E999", comes back as "E999" after
            // formatting.
            string message = id;
            if (_expMessage.ContainsKey(id))
            {
                message = _expMessage[id];
            }
            return MessageMng.GetMessage(message, param);
        }

        /// <summary>
        /// 画面メッセージ取得
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <param name="param">置換文字列</param>
        /// <returns>メッセージ文字列</returns>
        internal static string GetUiMessage(string id, params object[] param)
        {
            // Loaded separately from the same resource, so an exception message and a screen
            // message can share an id without clashing.
            if (_uiMessage == null)
            {
                _uiMessage = new Dictionary<string, string>();
                try
                {
                    //リソースからメッセージを作成
                    Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
                    using (Stream sm = asm.GetManifestResourceStream("JsDrawControl.Message.xml"))
                    {
                        XmlReader rd = XmlReader.Create(sm);
                        var data = XElement.Load(rd).Elements("UIMessage");
                        foreach (XElement xele in data)
                        {
                            string key = xele.Attribute("id").Value;
                            _uiMessage.Add(key, xele.Value);
                        }
                    }
                }
                catch
                {
                }
            }
            string message = id;
            if (_uiMessage.ContainsKey(id))
            {
                message = _uiMessage[id];
            }
            return MessageMng.GetMessage(message, param);
        }

        /// <summary>
        /// message文字列の置換処理を行う
        /// </summary>
        /// <param name="message">置換前文字列</param>
        /// <param name="param">パラメータ</param>
        /// <returns>置換後文字列</returns>
        private static string GetMessage(string message, params object[] param)
        {
            // With no parameters the text is returned untouched, so literal braces survive. With
            // parameters, string.Format fills them in: "{0} not found" with "Layer1" gives "Layer1
            // not found". A FormatException, such as {3} with one argument, falls back to the raw
            // text.
            string str = message;
            try
            {
                if (param == null || param.Length == 0)
                {
                    str = message;
                }
                else
                {
                    str = string.Format(message, param);
                }
            }
            catch (Exception)
            {
                str = message;
            }
            return str;
        }

        #endregion
    }
}
