/*
 * Describes a menu entry, either sent by the service or built locally, with an optional action to
 * run.
 */
using System;

namespace Client.EntityModels.Menu
{
    public class MenuInfo
    {
        public string Content { get; set; }
        public int EnumValue { get; set; }
        public string Code { get; set; }
        public Action<object> Action { get; set; }
    }
}
