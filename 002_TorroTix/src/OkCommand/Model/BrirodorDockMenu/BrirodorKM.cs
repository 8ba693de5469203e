/*
 * Maps an XML menu definition onto a three-level tree for XmlSerializer: a BrirodorKM root with a
 * Name attribute holds Discipline elements, each Discipline holds Group elements, and each Group
 * holds Cmd elements. The Name at each level is an XML attribute, and each child list is a run of
 * repeated elements with no wrapper element. RibbonItemInfoHelpers walks this tree, discipline by
 * group by command, to build its menu lists.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Autodesk.Revit.UI;

namespace OkCommand.Model.BrirodorDockMenu
{
    /// <summary>
    /// An empty namespace makes the root element BrirodorKM with no namespace, and IsNullable false
    /// means a null root is not written with xsi:nil.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class BrirodorKM
    {

        private List<BrirodorKMDiscipline> disciplinesField;

        private string nameField;

        /// <summary>
        /// XmlElement on a list reads each Discipline child straight into it, in document order,
        /// with no enclosing list element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Discipline")]
        public List<BrirodorKMDiscipline> Disciplines
        {
            get
            {
                return disciplinesField;
            }
            set
            {
                disciplinesField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return nameField;
            }
            set
            {
                nameField = value;
            }
        }
    }

    /// <summary>
    /// Has no XmlRoot, so it is read only as a Discipline child of BrirodorKM.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BrirodorKMDiscipline
    {

        private List<BrirodorKMDisciplineGroup> groupsField;

        private string nameField;

        /// <summary>
        /// GetCmdDisciplineList loops over this list with no null check, so it must be non-null
        /// when that method runs.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Group")]
        public List<BrirodorKMDisciplineGroup> Groups
        {
            get
            {
                return groupsField;
            }
            set
            {
                groupsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return nameField;
            }
            set
            {
                nameField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BrirodorKMDisciplineGroup
    {

        private List<BrirodorKMDisciplineGroupCommand> commandsField;

        private string nameField;

        /// <summary>
        /// Each Cmd element becomes one entry, and GetCmdDisciplineList matches entries by their
        /// Name in this order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Cmd")]
        public List<BrirodorKMDisciplineGroupCommand> Commands
        {
            get
            {
                return commandsField;
            }
            set
            {
                commandsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return nameField;
            }
            set
            {
                nameField = value;
            }
        }
    }

}
