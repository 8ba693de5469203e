/*
 * Queues the attachment form request's Execute through the shared external event.
 */
namespace TorroTix
{
    public partial class ModalLessEventWrap
    {
        /// <summary>
        /// 排队管支吊架附件窗体的请求，Revit 空闲时执行。
        /// </summary>
        public void Execute(VerifyFujianModelLessEvent mle)
        {
            ExecuteStandBy(mle.Execute);
        }
    }
}
