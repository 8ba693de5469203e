/*
 * Registers a fixed set of text shared parameters in the application's shared parameter file,
 * binds them as instance parameters to the given categories, and then reads and writes three of
 * them on elements. The parameters must be bound before the getters and setters are used, because
 * both look the parameter up by name on each element. When an element lacks the parameter, the
 * getters return null and the setters skip it. The getters also treat an empty value as null. Each
 * setter opens and commits its own transaction, so the document must have no transaction already
 * open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
namespace CalreRen
{
	public static class BRIRODORCostHelper
	{
		/// <summary>
		/// Returns false without touching the document when no shared parameter file is configured.
		/// Otherwise it creates any missing definitions in the file, then binds every definition of
		/// the group, not only the four named here, inside one transaction that commits only if
		/// every binding succeeds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool CreateSharedParamters(Document doc, List<Category> catlist)
		{
			string text = "构件清单编码";
			bool result = false;
			// The category set is the scope of the binding; an empty list gives a binding to no
			// categories.
			CategorySet categorySet = doc.Application.Create.NewCategorySet();
			foreach (Category category in catlist) {
				categorySet.Insert(category);
			}
			Autodesk.Revit.ApplicationServices.Application application = doc.Application;
			DefinitionFile definitionFile = application.OpenSharedParameterFile();
			if (definitionFile == null) {
				return false;
			}
			// The group is looked up by its literal name and created when absent, so repeated runs
			// reuse one group.
			DefinitionGroup definitionGroup = definitionFile.Groups.get_Item(text);
			if (definitionGroup == null) {
				definitionGroup = definitionFile.Groups.Create(text);
			}
			Definitions definitions = definitionGroup.Definitions;
			// Each definition is created only when absent, so calling this again adds no
			// duplicates to the file.
			Definition definition = definitions.get_Item(BRIRODORConstObject.PARAMPOZ_QINGDAN_CODE);
			if (definition == null) {
				definitionGroup.Definitions.Create(new ExternalDefinitionCreationOptions(BRIRODORConstObject.PARAMPOZ_QINGDAN_CODE, ParameterType.Text));
			}
			Definition nameDef = definitions.get_Item(BRIRODORConstObject.PARAMPOZ_QINGDAN_NAME);
			if (nameDef == null) {
				definitionGroup.Definitions.Create(new ExternalDefinitionCreationOptions(BRIRODORConstObject.PARAMPOZ_QINGDAN_NAME, ParameterType.Text));
			}
			Definition classFirstDef = definitions.get_Item(BRIRODORConstObject.PARAMPOZ_CLASS_FIRST);
			if (classFirstDef == null) {
				definitionGroup.Definitions.Create(new ExternalDefinitionCreationOptions(BRIRODORConstObject.PARAMPOZ_CLASS_FIRST, ParameterType.Text));
			}
			Definition classSecondDef = definitions.get_Item(BRIRODORConstObject.PARAMPOZ_CLASS_SECOND);
			if (classSecondDef == null) {
				definitionGroup.Definitions.Create(new ExternalDefinitionCreationOptions(BRIRODORConstObject.PARAMPOZ_CLASS_SECOND, ParameterType.Text));
			}
			// An instance binding gives each element in the categories its own value, which is
			// what the per-element getters and setters below read and write.
			Binding binding = doc.Application.Create.NewInstanceBinding(categorySet);
			Transaction transaction = new Transaction(doc, "CreateSharedParamter");
			try {
				transaction.Start();
				foreach (Definition definition2 in definitions) {
					// ReInsert replaces the binding of a parameter already bound in the document,
					// so its category set becomes the one passed now; Insert handles parameters
					// not yet bound.
					if (doc.ParameterBindings.Contains(definition2)) {
						doc.ParameterBindings.ReInsert(definition2, binding, BuiltInParameterGroup.PG_TEXT);
					} else {
						doc.ParameterBindings.Insert(definition2, binding, BuiltInParameterGroup.PG_TEXT);
					}
				}
				// Reached only when every binding call returned without throwing; any exception
				// makes the finally block roll back all bindings made in this call.
				result = true;
			}
			catch (Exception) {
				result = false;
			}
			finally {
				if (result) {
					transaction.Commit();
				} else {
					transaction.RollBack();
				}
			}
			return result;
		}

		/// <summary>
		/// Reads the code parameter by name. A missing parameter and an empty string both give
		/// null, so callers have only one case to test.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetGouJianQingDanCode(this Element ele)
		{
			string result;
			Parameter parameter = ele.get_Parameter(BRIRODORConstObject.PARAMPOZ_QINGDAN_CODE);
			string text = (parameter == null) ? null : parameter.AsString();
			if (string.IsNullOrEmpty(text)) {
				result = null;
			} else {
				result = text;
			}
			return result;
		}

		/// <summary>
		/// Does nothing for a null element, an element without a document, or an element lacking
		/// the parameter. An exception from Set is swallowed and the transaction is still
		/// committed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetGouJianQingDanCode(this Element ele, string strCode)
		{
			string text = BRIRODORConstObject.PARAMPOZ_QINGDAN_CODE;
			if (ele != null) {
				Document document = ele.Document;
				if (document != null) {
					Parameter parameter = ele.get_Parameter(text);
					if (parameter != null) {
						Transaction transaction = new Transaction(document, "SetGouJianQingDanCode");
						try {
							transaction.Start();
							parameter.Set(strCode);
						}
						catch (Exception) {
						}
						finally {
							transaction.Commit();
						}
					}
				}
			}
		}

		/// <summary>
		/// Same lookup as GetGouJianQingDanCode, applied to the first-level class parameter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetGouJianClassFirst(this Element ele)
		{
			string result;
			Parameter parameter = ele.get_Parameter(BRIRODORConstObject.PARAMPOZ_CLASS_FIRST);
			string text = (parameter == null) ? null : parameter.AsString();
			if (string.IsNullOrEmpty(text)) {
				result = null;
			} else {
				result = text;
			}
			return result;
		}

		/// <summary>
		/// Same guards and transaction handling as SetGouJianQingDanCode, writing the first-level
		/// class parameter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetGouJianClassFirst(this Element ele, string strValue)
		{
			string text = BRIRODORConstObject.PARAMPOZ_CLASS_FIRST;
			if (ele != null) {
				Document document = ele.Document;
				if (document != null) {
					Parameter parameter = ele.get_Parameter(text);
					if (parameter != null) {
						Transaction transaction = new Transaction(document, "SetGouJianClassFirst");
						try {
							transaction.Start();
							parameter.Set(strValue);
						}
						catch (Exception) {
						}
						finally {
							transaction.Commit();
						}
					}
				}
			}
		}

		/// <summary>
		/// Same lookup as GetGouJianQingDanCode, applied to the second-level class parameter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetGouJianClassSecond(this Element ele)
		{
			string result;
			Parameter parameter = ele.get_Parameter(BRIRODORConstObject.PARAMPOZ_CLASS_SECOND);
			string text = (parameter == null) ? null : parameter.AsString();
			if (string.IsNullOrEmpty(text)) {
				result = null;
			} else {
				result = text;
			}
			return result;
		}

		/// <summary>
		/// Same guards and transaction handling as SetGouJianQingDanCode, writing the second-level
		/// class parameter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetGouJianClassSecond(this Element ele, string strValue)
		{
			string text = BRIRODORConstObject.PARAMPOZ_CLASS_SECOND;
			if (ele != null) {
				Document document = ele.Document;
				if (document != null) {
					Parameter parameter = ele.get_Parameter(text);
					if (parameter != null) {
						Transaction transaction = new Transaction(document, "SetGouJianClassSecond");
						try {
							transaction.Start();
							parameter.Set(strValue);
						}
						catch (Exception) {
						}
						finally {
							transaction.Commit();
						}
					}
				}
			}
		}
	}
}
