namespace profile.profile {
    
    
    /// <summary>
    /// jl_insert 类。
    /// </summary>
    /// <remarks>
    /// 自动生成的类。
    /// </remarks>
    public partial class jl_insert {
        
        /// <summary>
        /// ph_add 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.PlaceHolder ph_add;
        
        /// <summary>
        /// fu1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.FileUpload fu1;
        
        /// <summary>
        /// rf 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rf;
        
        /// <summary>
        /// ddl_wantsalary 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddl_wantsalary;
        
        /// <summary>
        /// ddl_wanttitle 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddl_wanttitle;
        
        /// <summary>
        /// ddl_wantdept 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddl_wantdept;
        
        /// <summary>
        /// ddl_cat 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddl_cat;
        
        /// <summary>
        /// ms1date 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox ms1date;
        
        /// <summary>
        /// ms1people 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox ms1people;
        
        /// <summary>
        /// ms1result 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.RadioButtonList ms1result;
        
        /// <summary>
        /// ms2date 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox ms2date;
        
        /// <summary>
        /// ms2people 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox ms2people;
        
        /// <summary>
        /// ms2result 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.RadioButtonList ms2result;
        
        /// <summary>
        /// ms3date 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox ms3date;
        
        /// <summary>
        /// ms3people 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox ms3people;
        
        /// <summary>
        /// ms3result 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.RadioButtonList ms3result;
        
        /// <summary>
        /// btn_upload 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Button btn_upload;
        
        /// <summary>
        /// btn_update 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Button btn_update;
    }
}
