/*
 * Menu tree for the theme. MegaMenu holds top-level MainMenu items, and each item carries its
 * child items and the user types listed for it. ChildMenu derives from MainMenu and adds a Link,
 * so a child can hold children of its own. Each item's constructor receives its user types.
 */
using System.Collections.Generic;

namespace Shared.Models.Theme
{
    public class MegaMenu
    {
        public MegaMenu()
        {
            this.MainMenu = new List<MainMenu>();
        }

        public List<MainMenu> MainMenu { get; set; }
    }


    public class MainMenu
    {
        /// <summary>
        /// With params, a call can list user types directly. A call with no arguments gives an
        /// empty array, and an explicit null array skips the copy; both leave AllowedUsers empty.
        /// </summary>
        public MainMenu(params Enum.UserType[] userTypes)
        {
            this.ChildMenu = new List<ChildMenu>();
            AllowedUsers = new List<Enum.UserType>();
            if (userTypes != null)
            {
                AllowedUsers.AddRange(userTypes);
            }
        }

        public string DisplayText { get; set; }

        public string Id { get; set; }

        public string IsActive { get; set; }

        public List<Enum.UserType> AllowedUsers { get; set; }

        public List<ChildMenu> ChildMenu { get; set; }
    }

    /// <summary>
    /// ChildMenu passes its user types straight to the MainMenu constructor, so it gets the same
    /// empty child list and AllowedUsers handling.
    /// </summary>
    public class ChildMenu : MainMenu
    {
        public ChildMenu(params Enum.UserType[] userTypes) : base(userTypes)
        {
        }
        public string Link { get; set; }
    }
}
