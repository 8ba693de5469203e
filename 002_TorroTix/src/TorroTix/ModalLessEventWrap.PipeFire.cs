/*
 * Queues the pipe-support form request's Execute through the shared external event.
 */
namespace TorroTix
{
    public partial class ModalLessEventWrap
    {
        /// <summary>
        /// 排队管支吊架窗体的请求，Revit 空闲时执行。
        /// </summary>
        public void Execute(VerifyModelLessEvent mle)
        {
            ExecuteStandBy(mle.Execute);
        }
    }
}
