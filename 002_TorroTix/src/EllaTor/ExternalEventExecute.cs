/*
 * Pairs an IExternalEventHandler with its own ExternalEvent so that work can be handed in as an
 * Action: Raise only stores the action, CmdData's idle handler raises the event while an action is
 * stored, and Execute runs the action and then clears it.
 */
using System;
using System.Runtime.CompilerServices;
using Autodesk.Revit.UI;

namespace EllaTor
{
    /// <summary>
    /// 命令事件执行类
    /// </summary>
    public class ExternalEventExecute : IExternalEventHandler
    {
        /// <summary>
        /// 命令外部事件
        /// </summary>
        public ExternalEvent ExternalEvent { get;}

        /// <summary>
        /// 执行的方法
        /// </summary>
        public Action ActionExecute { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        public ExternalEventExecute()
        {
            ExternalEvent = ExternalEvent.Create(this);
        }

        /// <summary>
        /// 运行执行方法
        /// </summary>
        /// <param name="actionExecute"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Raise(Action actionExecute)
        {
            // Does not raise the event itself; a second call before Execute replaces the stored
            // action, so only the last one runs.
            this.ActionExecute = actionExecute;
        }

        /// <summary>
        /// 执行命令
        /// </summary>
        /// <param name="app"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Execute(UIApplication app)
        {
            try
            {
                this.ActionExecute?.Invoke();
            }
            catch (Exception ex)
            {
                Common.CatchAction(ex);
            }
            finally
            {
                // Cleared even when the action throws, so a failing action is not run again by
                // later raises.
                this.ActionExecute = null; // 无论如何再次将ActionExecute置为null
            }
        }

        /// <summary>
        /// 获取信息量
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetName()
        {
            return "外部命令事件";
        }
    }
}
