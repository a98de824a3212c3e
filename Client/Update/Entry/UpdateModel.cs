using System;

namespace Update.Entry
{
    public class UpdateParaModel: IUpdatePara
    {
  

        /// <summary>
        /// Gets or sets the server.
        /// </summary>
        /// <value>The server.</value>
        public String Server { get; set; }

        /// <summary>
        /// Gets or sets the tag.
        /// </summary>
        /// <value>The tag.</value>
        public String Tag { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        public Version Version { get; set; }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>The port.</value>
        public int Port { get; set; }

        /// <summary>
        /// Gets or sets the temp folder.
        /// </summary>
        /// <value>The temp folder.</value>
        public string TempFolder { get; set; }

        /// <summary>
        /// Gets or sets the name of the update.
        /// </summary>
        /// <value>The name of the update.</value>
        public string UpdateName { get; set; }

        /// <summary>
        /// Gets or sets the name of the process.
        /// </summary>
        /// <value>The name of the process.</value>
        public string ProcessName { get; set; }

        public string UILang { get; set; }
    }

    public class UpdateEntryParas : IUpdatePara
    {               
        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        public Version Version { get; set; }

        /// <summary>
        /// Gets or sets the server.
        /// </summary>
        /// <value>The server.</value>
        public String Server { get; set; }

        /// <summary>
        /// Gets or sets the tag.
        /// </summary>
        /// <value>The tag.</value>
        public String Tag { get; set; }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>The port.</value>
        public int Port { get; set; }
        /// <summary>
        /// Gets or sets the update type.
        /// </summary>
        /// <value>The update type.</value>
        public UpdateType Type { get; set; }

        /// <summary>
        /// Gets or sets the sucessed action.
        /// </summary>
        /// <value>The sucessed action.</value>
        public Action SuccessedAction { get; set; }

        /// <summary>
        /// Gets or sets the error action.
        /// </summary>
        /// <value>The error action.</value>
        public Action<Exception> ErrorAction { get; set; }

        /// <summary>
        /// Gets or sets the begin update action.
        /// </summary>
        /// <value>The begin update action.</value>
        public Action BeginUpdateAction { get; set; }

        /// <summary>
        /// Gets or sets the name of the update.
        /// </summary>
        /// <value>The name of the update.</value>
        public string UpdateName { get; set; }

        public string UILang { get; set; }

        public bool IsForeignVersion { get; set; }
    }

}
