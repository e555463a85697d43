using System;

namespace WeldeNor
{
    /// <summary>
    /// Trapable error conditions arise during plugin load.<br/>
    /// e.g. Problems with plugin.config
    /// </summary>
    class PluginLoadException : Exception
    {
        /// <summary>
        /// This is the fixed prefix of every message. For example, mesg "bad path" gives "Error
        /// loading plugin : bad path".
        /// </summary>
        static string exceptMesg = "Error loading plugin";
        
        /// <summary>
        /// PluginLoadException constructor
        /// </summary>
        /// <param name="mesg">Custom error message text.</param>
        /// <param name="inner">The thrown exception from any Assembly.Load... method.</param>
        public PluginLoadException(string mesg, Exception inner) : base(String.Format("{0} : {1}", exceptMesg, mesg), inner) { }
    }


    /// <summary>
    /// Possible stage when this is thrown:<br/>
	/// 1. GatewayPluginConfig.xml is missing<br/>
    /// 2. PluginClass string is improperly specified<br/>
    /// 3. The plugin class is wrong.
    /// </summary>
    class PluginFileException : Exception
    {
        /// <summary>
        /// This is the fixed prefix of every message. For example, mesg "no class" gives "Error in
        /// plugin file : no class".
        /// </summary>
        static string exceptMesg = "Error in plugin file";

        /// <summary>
        /// PluginFileException constructor
        /// </summary>
        /// <param name="mesg">Custom error message</param>
        /// <param name="inner">The thrown exception.</param>
        public PluginFileException(string mesg, Exception inner) : base(String.Format("{0} : {1}", exceptMesg, mesg), inner) { }
    }

    /// <summary>
    /// Used internally by Gateway to store some type and object references needed at plugin unload time.<br/>
    /// objects loaded by dynamically get bound to a CLI managed type.  As such, the CLR 
    /// assumes that at program exit resources need to be reclaimed by garbage collection.<br/>
    /// As such, plugins that are not explicitly unloaded by GatewayDLLUnload() are subject to this
    /// cleanup.  Unfortunately since Gateway ends in a ::exit() call, we are not gauranteed type level destructor
    /// cleanup from the CLR.<br/>
    /// The result is that static and object initializers may get bound without Gateway calling their destructors.<br/><br/>
    /// DynaClassInfo is created at plugin load and filled with the reflection type and instance of the plugin main entry class AFTER
    /// instance creation.<br/>
    /// Gateway exit is assumed to ONLY ccome through the GatewayDLLUnload() export.  At this point, Gateway can call the dynamic(loaded) 
    /// binding of the plugin class destructor.  This is done by first retrieving the reflection type of the plugin class in the
    /// instance of DynaClassInfo then getting the destructor method on that type.<br/>
    /// Once that is obtained, the destructor is executed with the stored instance ref as the this pointer.
    /// </summary>
    class DynaClassInfo
    {
        /// <summary>
        /// At unload the destructor is looked up on this type, so it must be the plugin class
        /// itself.
        /// </summary>
        public System.Type type;
        /// <summary>
        /// This instance is passed as the this reference when that destructor is invoked.
        /// </summary>
        public Object ClassObject;
        
        /// <summary>
        /// Fill this only after the plugin instance exists, as the summary requires.
        /// </summary>
        public DynaClassInfo(System.Type t, Object c)
        {
            type = t;
            ClassObject = c;
        }
		/// <summary>
		/// Leaves both fields null. They must be set before the record is used at unload.
		/// </summary>
		public DynaClassInfo() { }
    }
}
