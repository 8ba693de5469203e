/*
 * Removes the project parameter bindings the user picks. Execute first gathers each bound
 * definition with its category set and passes that map to a modal picker form. It then asks for
 * confirmation on every picked definition that has no categories or that some element carries.
 * Only after all confirmations does it remove the bindings, in one transaction. Cancelling the
 * form or any confirmation returns Failed with nothing removed.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace DeleteSharedParameters
{
    [Transaction(TransactionMode.Manual)]
    public class DeleteSharedParametersCmd : IExternalCommand
    {
        /// <summary>
        /// Maps each definition to its bound categories and is filled once per Execute; the form's
        /// choices are keys of this map.
        /// </summary>
        private Dictionary<Definition, CategorySet> m_definitionBds;

        private Document m_doc;

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIDocument uidoc = commandData.Application.ActiveUIDocument;
            m_doc = uidoc.Document;
            BindingMap bindingMap = m_doc.ParameterBindings;
            DefinitionBindingMapIterator iterator = bindingMap.ForwardIterator();
            m_definitionBds = new Dictionary<Definition, CategorySet>();

            iterator.Reset();
            while (iterator.MoveNext())
            {
                Definition definition = iterator.Key;
                // Definitions of image type are left out of the picker.
                if (definition.GetDataType() == SpecTypeId.Reference.Image)
                {
                    continue;
                }
                Binding itemBind = iterator.Current as Binding;

                // is Type Binding or Instance Binding
                bool isTypeBinding = true;
                TypeBinding typeBind = itemBind as TypeBinding;
                InstanceBinding instanceBind = null;
                if (null == typeBind)
                {
                    instanceBind = itemBind as InstanceBinding;
                    isTypeBinding = false;
                }
                // A definition is kept only when the text of its ParameterGroup is one of the
                // BuiltInParameterGroup names.
                var supName = definition.ParameterGroup;
                var names = Enum.GetNames(typeof(BuiltInParameterGroup));
                if (-1 == Array.IndexOf(names, (supName.ToString())))
                {
                    continue;
                }
                // categories
                CategorySet categorySet = null;
                // A binding that is not a TypeBinding is read as an InstanceBinding.
                if (true == isTypeBinding)
                {
                    categorySet = typeBind.Categories;
                }
                else
                {
                    categorySet = instanceBind.Categories;
                }
                m_definitionBds.Add(definition, categorySet);
            }

            DeleteSharedParametersForm subForm = new DeleteSharedParametersForm(m_doc, m_definitionBds);
            if (subForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return Result.Failed;
            }

            // Every confirmation runs before anything is deleted, so a Cancel at any step leaves
            // the document untouched.
            foreach (Definition definition in subForm._selectDefinitions)
            {
                // This lookup works because the form fills _selectDefinitions with this map's own
                // keys.
                bool hasCategory = !m_definitionBds[definition].IsEmpty;

                // instance param
                bool hasInstance = HaveInstance(definition);
                if (!hasCategory)
                {
                    TaskDialog taskDialog = new TaskDialog("Revit");
                    taskDialog.MainInstruction = string.Format("此组已经没有参数，确定要删除参数{0}吗？", definition.Name);
                    taskDialog.CommonButtons = (TaskDialogCommonButtons.Ok | TaskDialogCommonButtons.Cancel);
                    if (taskDialog.Show() == TaskDialogResult.Cancel)
                    {
                        return Result.Failed;
                    }
                }

                if (true == hasInstance)
                {
                    TaskDialog taskDialog = new TaskDialog("Revit");
                    taskDialog.MainInstruction = string.Format("此参数{0}存在实例图元，确定要删除参数吗？可能会丢失一些数据", definition.Name);
                    taskDialog.CommonButtons =
                        (TaskDialogCommonButtons.Ok | TaskDialogCommonButtons.Cancel);
                    if (taskDialog.Show() == TaskDialogResult.Cancel)
                    {
                        return Result.Failed;
                    }
                }
            }

            try
            {
                Transaction transaction = new Transaction(m_doc, "删除共享参数");
                transaction.Start();
                // Removing a definition from the binding map drops its binding. Any exception
                // becomes the command's message and the result Failed.
                foreach (Definition definition in subForm._selectDefinitions)
                {
                    bindingMap.Remove(definition);
                }
                transaction.Commit();
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// 找出图元是否有该共享参数
        /// </summary>
        /// <param name="definition"></param>
        /// <returns></returns>
        private bool HaveInstance(Definition definition)
        {
            // Walks every category in the document settings, collecting its elements by casting
            // the category id to BuiltInCategory. It returns true at the first matching parameter,
            // and false only after every element has been checked.
            CategoryNameMap categorySet = m_doc.Settings.Categories;
            foreach (Category category in categorySet)
            {
                IList<Element> emlist = new FilteredElementCollector(m_doc).OfCategory(
                    (BuiltInCategory)category.Id.IntegerValue).ToElements();
                foreach (Element em in emlist)
                {
                    foreach (Parameter para in em.Parameters)
                    {
                        // A match is either the same Definition object or two internal definitions
                        // with equal ids, which covers one parameter reached through different
                        // Definition instances.
                        if (para.Definition == definition
                            || (para.Definition is InternalDefinition paraDef
                                && definition is InternalDefinition internalDef
                                && paraDef.Id.Equals(internalDef.Id)))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
