/*
 * Serializable data holder with fourteen properties, each a plain get/set over a protected backing
 * field. It has no logic of its own, so any meaning of its integer fields is left to its callers.
 */
using System;
namespace GARMEREL.Busines.Model {
    /// <summary>
    /// 窗框用户自定义
    /// </summary>
    [Serializable]
    public class WindowsStyle {
        public WindowsStyle() { }
        /// <summary>
        /// Assigns all fourteen arguments in parameter order; a null string passed here replaces
        /// the string.Empty default.
        /// </summary>
        public WindowsStyle(int iD,string windowName,string wName,string wText,string wType,string wUser,int wDisplay,int wSort,int wRequired,string wValue,string wStyle, int wDisable, int wTool, int wSystem) {
            this.ID = iD;
            this.WindowName = windowName;
            this.WName = wName;
            this.WText=wText;
            this.WType = wType;
            this.WUser = wUser;
            this.WDisplay = wDisplay;
            this.WSort = wSort;
            this.WRequired = wRequired;
            this.WValue = wValue;
            this.WStyle = wStyle;
            this.WDisable = wDisable;
            this.WTool = wTool;
            this.WSystem = wSystem;
        }
        /// <summary>
        /// Backing fields are protected, so a subclass can read and write them directly without
        /// going through the properties.
        /// </summary>
        protected int _iD;
        public int ID {
            set { _iD = value; }
            get { return _iD; }
        }
        /// <summary>
        /// String fields start as string.Empty, so an instance from the empty constructor reads ""
        /// rather than null; int fields start at 0.
        /// </summary>
        protected string _windowName = string.Empty;
        public string WindowName {
            set { _windowName = value; }
            get { return _windowName; }
        }
        protected string _wName = string.Empty;
        public string WName {
            set { _wName = value; }
            get { return _wName; }
        }
        protected string _wText = string.Empty;
        public string WText {
            set { _wText = value; }
            get { return _wText; }
        }
        protected string _wType = string.Empty;
        public string WType {
            set { _wType = value; }
            get { return _wType; }
        }
        protected string _wUser = string.Empty;
        public string WUser {
            set { _wUser = value; }
            get { return _wUser; }
        }
        protected int _wDisplay;
        public int WDisplay {
            set { _wDisplay = value; }
            get { return _wDisplay; }
        }
        protected int _wSort;
        public int WSort {
            set { _wSort = value; }
            get { return _wSort; }
        }
        protected int _wRequired;
        public int WRequired {
            set { _wRequired = value; }
            get { return _wRequired; }
        }
        protected string _wValue = string.Empty;
        public string WValue {
            set { _wValue = value; }
            get { return _wValue; }
        }
        protected string _wStyle = string.Empty;
        public string WStyle {
            set { _wStyle = value; }
            get { return _wStyle; }
        }
        protected int _wDisable;
        public int WDisable {
            set { _wDisable = value; }
            get { return _wDisable; }
        }
        protected int _wTool;
        public int WTool {
            set { _wTool = value; }
            get { return _wTool; }
        }
        protected int _wSystem;
        public int WSystem {
            set { _wSystem = value; }
            get { return _wSystem; }
        }
    }
}
