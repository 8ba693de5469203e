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
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool CreateSharedParamters(Document doc, List<Category> catlist)
		{
			string text = "构件清单编码";
			bool result = false;
			CategorySet categorySet = doc.Application.Create.NewCategorySet();
			foreach (Category category in catlist) {
				categorySet.Insert(category);
			}
			Autodesk.Revit.ApplicationServices.Application application = doc.Application;
			DefinitionFile definitionFile = application.OpenSharedParameterFile();
			bool flag0 = definitionFile == null;
			if (flag0) {
				return false;
			}
			DefinitionGroup definitionGroup = definitionFile.Groups.get_Item(text);
			bool flag = definitionGroup == null;
			if (flag) {
				definitionGroup = definitionFile.Groups.Create(text);
			}
			Definitions definitions = definitionGroup.Definitions;
			Definition definition = definitions.get_Item(BRIRODORConstObject.PARAMPOZ_QINGDAN_CODE);
			bool flag2 = definition == null;
			if (flag2) {
				definitionGroup.Definitions.Create(new ExternalDefinitionCreationOptions(BRIRODORConstObject.PARAMPOZ_QINGDAN_CODE, ParameterType.Text));
			}
			Definition nameDef = definitions.get_Item(BRIRODORConstObject.PARAMPOZ_QINGDAN_NAME);
			bool flag3 = nameDef == null;
			if (flag3) {
				definitionGroup.Definitions.Create(new ExternalDefinitionCreationOptions(BRIRODORConstObject.PARAMPOZ_QINGDAN_NAME, ParameterType.Text));
			}
			Definition classFirstDef = definitions.get_Item(BRIRODORConstObject.PARAMPOZ_CLASS_FIRST);
			bool flag4 = classFirstDef == null;
			if (flag4) {
				definitionGroup.Definitions.Create(new ExternalDefinitionCreationOptions(BRIRODORConstObject.PARAMPOZ_CLASS_FIRST, ParameterType.Text));
			}
			Definition classSecondDef = definitions.get_Item(BRIRODORConstObject.PARAMPOZ_CLASS_SECOND);
			bool flag5 = classSecondDef == null;
			if (flag5) {
				definitionGroup.Definitions.Create(new ExternalDefinitionCreationOptions(BRIRODORConstObject.PARAMPOZ_CLASS_SECOND, ParameterType.Text));
			}
			Binding binding = doc.Application.Create.NewInstanceBinding(categorySet);
			Transaction transaction = new Transaction(doc, "CreateSharedParamter");
			try {
				transaction.Start();
				foreach (Definition definition2 in definitions) {
					bool flag6 = doc.ParameterBindings.Contains(definition2);
					if (flag6) {
						doc.ParameterBindings.ReInsert(definition2, binding, BuiltInParameterGroup.PG_TEXT);
					} else {
						doc.ParameterBindings.Insert(definition2, binding, BuiltInParameterGroup.PG_TEXT);
					}
				}
				result = true;
			}
			catch (Exception) {
				result = false;
			}
			finally {
				bool flag7 = result;
				if (flag7) {
					transaction.Commit();
				} else {
					transaction.RollBack();
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetGouJianQingDanCode(this Element ele)
		{
			string result;
			Parameter parameter = ele.get_Parameter(BRIRODORConstObject.PARAMPOZ_QINGDAN_CODE);
			string text = (parameter == null) ? null : parameter.AsString();
			bool flag = string.IsNullOrEmpty(text);
			if (flag) {
				result = null;
			} else {
				result = text;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetGouJianQingDanCode(this Element ele, string strCode)
		{
			string text = BRIRODORConstObject.PARAMPOZ_QINGDAN_CODE;
			bool flag = ele == null;
			if (!flag) {
				Document document = ele.Document;
				bool flag2 = document != null;
				if (flag2) {
					Parameter parameter = ele.get_Parameter(text);
					bool flag3 = parameter != null;
					if (flag3) {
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetGouJianClassFirst(this Element ele)
		{
			string result;
			Parameter parameter = ele.get_Parameter(BRIRODORConstObject.PARAMPOZ_CLASS_FIRST);
			string text = (parameter == null) ? null : parameter.AsString();
			bool flag = string.IsNullOrEmpty(text);
			if (flag) {
				result = null;
			} else {
				result = text;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetGouJianClassFirst(this Element ele, string strValue)
		{
			string text = BRIRODORConstObject.PARAMPOZ_CLASS_FIRST;
			bool flag = ele == null;
			if (!flag) {
				Document document = ele.Document;
				bool flag2 = document != null;
				if (flag2) {
					Parameter parameter = ele.get_Parameter(text);
					bool flag3 = parameter != null;
					if (flag3) {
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetGouJianClassSecond(this Element ele)
		{
			string result;
			Parameter parameter = ele.get_Parameter(BRIRODORConstObject.PARAMPOZ_CLASS_SECOND);
			string text = (parameter == null) ? null : parameter.AsString();
			bool flag = string.IsNullOrEmpty(text);
			if (flag) {
				result = null;
			} else {
				result = text;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetGouJianClassSecond(this Element ele, string strValue)
		{
			string text = BRIRODORConstObject.PARAMPOZ_CLASS_SECOND;
			bool flag = ele == null;
			if (!flag) {
				Document document = ele.Document;
				bool flag2 = document != null;
				if (flag2) {
					Parameter parameter = ele.get_Parameter(text);
					bool flag3 = parameter != null;
					if (flag3) {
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
