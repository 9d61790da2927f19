namespace profile.profile {
    
    
    public partial class joinleave {
        
        /// <summary>
        /// ContentPlaceHolder2 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder2;
    }
}
