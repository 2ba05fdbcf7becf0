/*
 * Vee2Net lets native code drive .NET types and WinForms controls through raw pointers. The
 * pointers are IUnknown, VARIANT or GCHandle values passed as IntPtr, and each method turns them
 * into managed objects with Marshal before doing its work. That work covers type and member
 * selection dialogs, creating instances, invoking members by reflection, converting values to CLR
 * types, and hosting controls in Panel containers. The reflector, XML parser, event object,
 * select-type dialog and image lists are built lazily on first request and cached in fields.
 * Member dialogs outlive a single call because their GCHandle is returned to the caller, which
 * passes it back on the next call.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using vee2net;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Drawing.Design;

public partial class Vee2Net : MarshalByRefObject
{
    /// <summary>
    /// Both arguments are handed to Vee2NetEvent when GetVee2NetEvent first builds it, and
    /// m_managed2Vee is also returned by GetManaged2Vee. The one ControlSite created here is shared
    /// by every control sited through AddControlToContainer.
    /// </summary>
    public Vee2Net(Object managed2Vee, string veeRunAssemblyPath) 
    {
	m_managed2Vee		= managed2Vee;
	m_veeRunAssemblyPath	= veeRunAssemblyPath;
        m_reflector             = null;
	m_xmlParser             = null;
	m_site			= new ControlSite();
    }

    /// <summary>
    /// Each element must be a byte[] holding an encoded image; GetImages decodes them on demand.
    /// </summary>
    public ArrayList RawImages
    {
	set
	{
	    m_rawImages = value;

	    // Clear the existing ImageList to cause new images to be
	    // loaded - only when the image types get changed
	    m_images = null;
	}
    }

    public ImageList GetImages()
    {
	// Until RawImages has been set there is nothing to decode, so the dialogs receive a null image
	// list.
	if (m_rawImages == null)
	{
	    return null;
	}

	if (m_images != null)
	{
	    return m_images;
	}

	// Create a new image list only when it is asked for
	// and when the image types have been changed
	m_images = new ImageList();

	for (int i = 0; i < m_rawImages.Count; i++)
	{
	    // An element that is not a byte[] throws InvalidCastException here, and bytes that are not
	    // a decodable image make the Bitmap constructor throw.
	    Bitmap image = new Bitmap(new MemoryStream((byte[])m_rawImages[i]));
	    image.MakeTransparent();
	    m_images.Images.Add(image);
	}

	return m_images;
    }

    /// <summary>
    /// Works like RawImages, but GetToolBarImages keys transparency differently.
    /// </summary>
    public ArrayList RawToolBarImages
    {
	set
	{
	    m_rawToolBarImages = value;

	    // Clear the existing ImageList to cause new images to be
	    // loaded - only when the image types get changed
	    m_toolBarImages = null;
	}
    }

    public ImageList GetToolBarImages()
    {
	if (m_rawToolBarImages == null)
	{
	    return null;
	}

	if (m_toolBarImages != null)
	{
	    return m_toolBarImages;
	}

	// Create a new image list only when it is asked for
	// and when the image types have been changed
	m_toolBarImages = new ImageList();

	for (int i = 0; i < m_rawToolBarImages.Count; i++)
	{
	    Bitmap image = new Bitmap(new MemoryStream((byte[])m_rawToolBarImages[i]));
	    // Each toolbar image is made transparent in whatever colour sits at pixel (1,1), instead
	    // of the default colour used by GetImages. Images narrower or shorter than 2 pixels make
	    // GetPixel throw.
	    Color color = image.GetPixel(1, 1); 
	    image.MakeTransparent(color);
	    m_toolBarImages.Images.Add(image);
	}

	return m_toolBarImages;
    }

    /// <summary>
    /// Returning null gives this remoted object an infinite lease, so its proxy is never
    /// disconnected by lease expiry.
    /// </summary>
    public override object InitializeLifetimeService()
    {
        // This class will be destroyed by calling Finalize in runtime	
        return null;
    }

    public AssemblyReflector GetAssemblyReflector()
    {
	if (m_reflector == null)
	{
            m_reflector = new AssemblyReflector();
	}

        return m_reflector;
    }

    public XMLDocParser GetXMLDocParser()
    {
	if (m_xmlParser == null)
	{
            m_xmlParser = new XMLDocParser();
	}

        return m_xmlParser;
    }

    public Vee2NetEvent GetVee2NetEvent()
    {
	if (m_vee2NetEvent == null)
	{
            m_vee2NetEvent = new Vee2NetEvent(m_managed2Vee, m_veeRunAssemblyPath);
	}

        return m_vee2NetEvent;
    }

    public object GetManaged2Vee()
    {
	return m_managed2Vee;
    }

    /// <summary>
    /// The pointer is reinterpreted as tagASSEMBLYINFO*, so it must stay valid while the dialog
    /// uses it. Only one dialog is ever built. Later calls just refresh its inputs through
    /// SetInputs, so the image lists captured on the first call stay in use even if the raw images
    /// change.
    /// </summary>
    public DotNetSelectTypeDlg GetSelectTypeDlg(IntPtr intPtrAssemblyInfos,
                            string selectedDotNetPath)
    {
	unsafe
	{
	    tagASSEMBLYINFO *assemblyInfos = (tagASSEMBLYINFO *)intPtrAssemblyInfos.ToPointer();
	
	    if (m_selectTypeDlg == null)
	    {
		m_selectTypeDlg = new DotNetSelectTypeDlg(this, assemblyInfos, selectedDotNetPath, GetImages(), GetToolBarImages());
		m_selectTypeDlg.StartPosition = FormStartPosition.CenterScreen;
	    }
	    else
	    {
		m_selectTypeDlg.SetInputs(assemblyInfos, selectedDotNetPath);
	    }
	}

        return m_selectTypeDlg;
    }

    public int ShowDotNetSelectTypeDlg(IntPtr intPtrAssemblyInfos,
                            string selectedDotNetPath, 
                            ref string assemblyQualifiedName,
                            ref string assemblyFilePath)
    {
	DotNetSelectTypeDlg form = GetSelectTypeDlg(intPtrAssemblyInfos, selectedDotNetPath);

	if (form == null)
	{
	    return 0;
	}

	// Returns 1 and fills both refs only on OK; any other result returns 0 and leaves the refs as
	// passed.
	DialogResult result = form.ShowDialog();
	if (result == DialogResult.OK)
	{
	    assemblyQualifiedName = form.AssemblyQualifiedName;
	    assemblyFilePath = form.AssemblyFilePath;
	    return 1;
	}			 
	
	return 0;
    }
	
    /// <summary>
    /// aGCHandle follows a handle protocol. Zero means a new dialog is built for the named type and
    /// kept alive by a new GCHandle. Non-zero means the existing dialog is shown again.
    /// Type.GetType is called with throwOnError and ignoreCase both true, so an unresolvable name
    /// throws TypeLoadException.
    /// </summary>
    public IntPtr ShowDotNetSelectMemberDlg(IntPtr aGCHandle,
                            string assemblyQualifiedName,
                            string assemblyFilePath,
                            [MarshalAs(UnmanagedType.U1)]
                            bool isIVICOM,
                            ref string memberInfo,
                            ref string prefix,
                            ref bool isSet,
                            ref bool isStatic)
    {
	if (aGCHandle == IntPtr.Zero)
	{
	    Type type = Type.GetType(assemblyQualifiedName, true, true);
	    DotNetSelectMemberDlg form = 
		new DotNetSelectMemberDlg(this,
		type,
		assemblyFilePath,
		isIVICOM,
		GetImages(),
		GetToolBarImages()); 
	    form.StartPosition = FormStartPosition.CenterScreen; 

	    GCHandle gcHandle = GCHandle.Alloc(form);
	    aGCHandle = (IntPtr)gcHandle;
	}

	GCHandle aGCHandleObj = (GCHandle)aGCHandle;
	DotNetSelectMemberDlg pDlg = (DotNetSelectMemberDlg)aGCHandleObj.Target;

	DialogResult result = pDlg.ShowDialog();
	// On OK the refs are filled and the handle is returned for reuse; otherwise zero is returned
	// and the refs are untouched.
	if (result == DialogResult.OK)
	{
	    memberInfo = pDlg.MemberInfoStr;
	    prefix = pDlg.Prefix;
	    isSet = pDlg.IsSet;
	    isStatic = pDlg.IsStaticMember;

	    return aGCHandle;
	}			 
	return IntPtr.Zero; // zero will cause the GCHandle to be free.
    }

    public IntPtr ShowDotNetEditMemberDlg(IntPtr aGCHandle,
                            string assemblyQualifiedName,
                            string assemblyFilePath,
                            string memberInfoStr,
			    ArrayList paramStrList,
                            string prefix,
                            string addrString,
                            int performQuery,
                            int performReset,
			    int isSet,
			    int isStatic,
                            ref bool isNOPClicked,
                            ref ArrayList code,
                            ref ArrayList terminalNames,
                            ref ArrayList terminalDirections,
                            ref ArrayList terminalTypes,
                            ref ArrayList terminalShapes)
    {
	// Cleared first so a cancelled dialog always reports a null code list.
	code = null;

	if (aGCHandle == IntPtr.Zero)
	{
	    Type type = Type.GetType(assemblyQualifiedName, true, true);
	    DotNetEditMemberDlg form = 
		new DotNetEditMemberDlg(this,
		    type,
		    assemblyFilePath,
		    memberInfoStr,
		    prefix,
		    addrString,
		    performQuery,
		    performReset,
		    isSet,
		    isStatic);
	    form.StartPosition = FormStartPosition.CenterScreen; 

	    GCHandle gcHandle = GCHandle.Alloc(form);
	    aGCHandle = (IntPtr)gcHandle;
	}

	GCHandle aGCHandleObj = (GCHandle)aGCHandle;
	DotNetEditMemberDlg pDlg = (DotNetEditMemberDlg)aGCHandleObj.Target;
	// These inputs are pushed on every call, including into a reused dialog, so it shows the
	// caller's current terminals, parameters and set/static flags. terminalNames serves as both
	// input and output.
	pDlg.TerminalNames = terminalNames;
	pDlg.ParamStrList = paramStrList;
	pDlg.IsSet = isSet;
	pDlg.IsStaticMember = isStatic;
	DialogResult result = pDlg.ShowDialog();
	if (result == DialogResult.OK)
	{
	    isNOPClicked = pDlg.isNOPClicked;
	    code = pDlg.Code;
	    terminalNames = pDlg.TerminalNames;
	    terminalDirections = pDlg.TerminalDirections;
	    terminalTypes = pDlg.TerminalTypes;
	    terminalShapes = pDlg.TerminalShapes;

	    return aGCHandle;
	    
	}			 
	
	// Unlike ShowDotNetSelectMemberDlg, a cancel still returns the handle. Only the ref outputs
	// other than code keep their passed values.
	return aGCHandle;
    }
	
    /*
     * CreateInstance will create an instance of a .NET type by the name of its assembly and class,
     * passing the given VARIANT arguments to its constructor.
     * It will return IUnknown of the instance. This method creates the instance in the current appdomain.
     */
     
    public IntPtr CreateInstance(string assemblyName, string className, IntPtr[] args, int numInArgs)
    {
	int i;
	// numInArgs must not exceed args.Length. Each args[i] points to a native VARIANT that becomes
	// one constructor argument, in order.
	Object[] ctrParam = new Object[numInArgs];
	
    	for (i = 0 ; i < numInArgs; i++)
	{		
        	IntPtr argIUnk;
		unsafe
		{
			argIUnk = new IntPtr(args[i].ToPointer());
		}
		ctrParam[i] = Marshal.GetObjectForNativeVariant(argIUnk);
	}

        // The type is found with ignoreCase true. The returned IUnknown carries a reference the
        // caller must release.
        IntPtr pUnk = Marshal.GetIUnknownForObject(AppDomain.CurrentDomain.CreateInstanceAndUnwrap(assemblyName, className, true, 0, null, ctrParam, null, null, null));

	return pUnk;
    }

    /* Wrapper for IDispatch in C# */
	
    public void InvokeMember(IntPtr /* Type */ pDeclaredTypeIntPtr, 
                    String reflectionTypeName,
                    IntPtr /* IUnknown */ pUnkIntPtr,
                    IntPtr /* IDispatch */ pDispIntPtr,
                    ref short wFlags,
                    String memberName,
                    IntPtr[] args,
                    int numInArgs,
                    int numOutArgs,
	            IntPtr /* VARIANT */ varReturnIntPtr,
                    ref String pReturnTypeName)
    {
        // Get the Type object from the GCHandle and convert it to the Type object
	Type type = null;

	Type declaredType = null;

	// The declared type arrives as a GCHandle whose target must be a Type, or the cast throws.
	if (pDeclaredTypeIntPtr != IntPtr.Zero)
	{
	    GCHandle aGCHandleDeclaredType = (GCHandle)pDeclaredTypeIntPtr;
	    declaredType = (Type)aGCHandleDeclaredType.Target;
	}

	if (reflectionTypeName != null &&
		reflectionTypeName != String.Empty)
	{
	    // The name lookup is case-insensitive and does not throw, so an unknown name leaves type
	    // null and falls through to the next choice.
	    type = Type.GetType(reflectionTypeName, false, true);
	}

	Object obj = null;;
        // The IUnknown pointer takes precedence over the IDispatch one. With both zero the method
        // returns without touching the return VARIANT.
        if (pUnkIntPtr != IntPtr.Zero)
        {
            obj = Marshal.GetObjectForIUnknown(pUnkIntPtr);
        }
        else if (pDispIntPtr != IntPtr.Zero)
        {
            obj = Marshal.GetObjectForIUnknown(pDispIntPtr);
        }

	if (obj == null)
	{
	    return;
	}

        // True only when obj is a COM wrapper. Only then is the CoClass substitution below
        // attempted.
        bool hasFineInterfaceInformation = Marshal.IsComObject(obj);

        Type runtimeType = obj.GetType();
        Type t;

        // The type used for binding is picked in priority order: the declared type from the
        // handle, then the named type, then obj's runtime type.
        if (declaredType != null)
        {
           // Already got the Type object that was managed as the DotNet Pointer IntPtr handle
           t = declaredType;
        }
	else if (type != null)
	{
	    t = type;
        }
        else
        {
            t = runtimeType;
        }

        if (hasFineInterfaceInformation == true)
        {
            // For a COM interface type marked with CoClassAttribute, binding switches to the
            // coclass type.
            object[] attrs = t.GetCustomAttributes(typeof(System.Runtime.InteropServices.CoClassAttribute), false);
            if (attrs != null && attrs.Length > 0)
            {
                System.Runtime.InteropServices.CoClassAttribute attr = attrs[0] as System.Runtime.InteropServices.CoClassAttribute;
                if (attr != null)
                {
                    t = attr.CoClass;
                }
            }
        }
	HandleInvokeMember(t, runtimeType, obj, hasFineInterfaceInformation, ref wFlags, memberName, args, numInArgs, numOutArgs, varReturnIntPtr, ref pReturnTypeName);
    }
	
    public void InvokeStaticMember(IntPtr /* IUnknown */ pUnkTypeIntPtr,
				ref short wFlags,
				String memberName,
				IntPtr[] args,
				int numInArgs,
				int numOutArgs,
				IntPtr /* VARIANT */ varReturnIntPtr,
				ref String pReturnTypeName)
    {
        // Get the IUnknown object from the IUnknown interface and convert it to the Type object
	Type t = Marshal.GetObjectForIUnknown(pUnkTypeIntPtr) as Type;
	// If the IUnknown does not wrap a Type, the call returns silently. Static invocation passes a
	// null target and false for hasFineInterfaceInformation.
	if (t == null)
	{
	    return;
	}

	HandleInvokeMember(t, t, null, false, ref wFlags, memberName, args, numInArgs, numOutArgs, varReturnIntPtr, ref pReturnTypeName);
    }

	
    /// <summary>
    /// pTypeIntPtr must be a GCHandle whose target is a Type. The returned IUnknown must be
    /// released by the caller.
    /// </summary>
    public IntPtr GetIUnknownFromType(IntPtr pTypeIntPtr)
    {

        // Get the Type object from the GCHandle and convert it to the Type object    	

	GCHandle aGCHandle = (GCHandle)pTypeIntPtr;
	
	// Get the IUnknown interface for the Type object
	IntPtr pUnk = Marshal.GetIUnknownForObject((Type)aGCHandle.Target);

	return pUnk;

    }
	
    /*
     * This checks whether a Vee value can be converted to the given .NET data type
 */
    public unsafe int IsConvertToClrTypeSupported(
        IntPtr /* IUnknown */ clrTypeIUnkIntPtr)
    {
        IntPtr pUnk;
        unsafe
        {
            pUnk = new IntPtr(clrTypeIUnkIntPtr.ToPointer());
        }
        Type clrType = (Type) Marshal.GetObjectForIUnknown(pUnk);
	
	// Accepted types are non-array primitives other than IntPtr and UIntPtr, plus String, Decimal,
	// DateTime and Object. For example, int gives 1 and int[] gives 0. IntPtr passes the
	// IsPrimitive test but is rejected below.
	if (clrType.IsArray)
	{
	    return 0;
	}
	
	if (    !clrType.IsPrimitive && 
		!clrType.Equals(typeof(String)) &&	
		!clrType.Equals(typeof(Decimal)) &&
		! clrType.Equals(typeof(DateTime)) &&
		! clrType.Equals(typeof(Object)))
	{
	     return 0;
	}

	if (clrType.Equals(typeof(IntPtr)) || clrType.Equals(typeof(UIntPtr)))
	{
	    return 0;
	}
	
	return 1;
    }

    /*
     * This converts from the Vee data type to the .NET data type
     */
    public unsafe IntPtr /* VARIANT * */  ConvertToClrType(
		IntPtr /* IUnknown * */ clrTypeIUnkIntPtr, 
		IntPtr /* VARIANT * */      vFromIntPtr)
    {
	IntPtr pVMain; 
	unsafe
	{
            pVMain = new IntPtr(vFromIntPtr.ToPointer());
	}
	// If the VARIANT yields null, vFromObj.GetType() below throws NullReferenceException.
	Object vFromObj = (Object) Marshal.GetObjectForNativeVariant(pVMain);
	
	IntPtr pUnk;
	unsafe
	{
	      pUnk = new IntPtr(clrTypeIUnkIntPtr.ToPointer());
	}
	Type clrType = (Type) Marshal.GetObjectForIUnknown(pUnk);
	
	Object retObj;
	Object arrayElRet;

	
	// For array input, clrType is the element type of the new array, which keeps the source's rank
	// and lengths.
	if (vFromObj.GetType().IsArray)
	{
	    Array veeNet = (Array)vFromObj;

	    int n = veeNet.Rank; // Array dimension
	    
	    // Get the dimension of the array
	    int[] vDim = new int[n];
	    vDim.Initialize();

	    int l = 1;
	    int i;
	    int nTO;
	    for (i = 0; i < n; i++)
	    {
		// l ends as the total element count. A zero-length dimension makes l 0, so an empty array
		// of the same shape is returned.
		vDim[i] = veeNet.GetLength(i);
		l *= vDim[i];
	    }
	    retObj = Array.CreateInstance(clrType, vDim);

	    // Create an array dimension
	    int[] vIdx = new int[n];
	    vIdx.Initialize();
	    for (i = 0; i < l; i++)
	    {
		// i is decomposed into one index per dimension, first dimension fastest, so each element
		// is visited exactly once. With lengths {2,3} and i=4: vIdx[0]=4%2=0, nTO=2,
		// vIdx[1]=2%3=2, giving [0,2].
		nTO = i;
		for (int j = 0; j < n; j++)
		{
		    vIdx[j] = nTO % vDim[j];
		    nTO = nTO / vDim[j];
		}
		// A double element bound for DateTime is treated as a count of seconds; every other pair
		// goes through Convert.ChangeType, which throws on unconvertible or overflowing values.
		if ((Type.GetTypeCode(clrType) == TypeCode.DateTime) && (Type.GetTypeCode(((Object)veeNet).GetType().GetElementType()) == TypeCode.Double))
		{
		    arrayElRet = VeeTimeToDotNetTime(veeNet.GetValue(vIdx));
		    ((Array)retObj).SetValue(arrayElRet, vIdx);
		}
		else
		{
		    ((Array)retObj).SetValue(Convert.ChangeType(
			    veeNet.GetValue(vIdx), clrType), vIdx);
		}
	    }
	}
	else
	{
	    if ((Type.GetTypeCode(clrType) == TypeCode.DateTime) && (Type.GetTypeCode(vFromObj.GetType()) == TypeCode.Double))
	    {
		retObj = VeeTimeToDotNetTime(vFromObj);
	    }
	    else
	    {
		retObj = Convert.ChangeType(
			vFromObj, clrType);
	    }
	}

	// The converted value, boxed if it is a value type, is returned as an IUnknown the caller must
	// release.
	IntPtr retUnk = Marshal.GetIUnknownForObject(retObj);

	return retUnk;
    }

    public string GetAssemblyQualifiedName(string typeName)
    {
	// Case-insensitive and non-throwing, so an unresolvable name returns null.
	Type t = Type.GetType(typeName, false, true);
	if (t != null)
	{
	    return t.AssemblyQualifiedName;
	}
	return null;
    }
    public void PropGrid_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
    {
	// Mark the control as changed
	m_controlIsDirty = 1;
    }

    public void PropGrid_Enter(object sender, System.EventArgs e)
    {
	// User has clicked on a different property - this allows
	// the tooltip to change to the new text that does into
	// the new property.
	m_lastControlPropName = null;
    }

    public IntPtr CreateContainerControl()
    {
	// The new Panel acts as a container for AddControlToContainer and RemoveControlFromContainer.
	IntPtr intPtrUnk = Marshal.GetIUnknownForObject(new Panel());
	return intPtrUnk;
    }

    // dispose dot net control instance in infra diplay
    public void DisposeDotNetControl(IntPtr intPtrUnk)
    {
	// Objects that are not Controls are ignored.
	Control control = Marshal.GetObjectForIUnknown(intPtrUnk) as Control;
	if (control != null)
	{
	    control.Dispose();
	}
	
    }

    // release Com Object in infra/runtime
    public void ReleaseComObjFromRunTime(IntPtr intPtrUnk)
    {
	// ReleaseComObject is repeated until the wrapper's count reaches zero, so the wrapper is fully
	// released however many references it held. A non-COM object makes ReleaseComObject throw
	// ArgumentException.
	Object comObj = Marshal.GetObjectForIUnknown(intPtrUnk);
	if (Marshal.ReleaseComObject(comObj) > 0)
	{
	    while (Marshal.ReleaseComObject(comObj) > 0)
	    {
	    }
	}
    }

    // add control to container in infra diplay
    public int AddControlToContainer(IntPtr intPtrIUnkContainer, IntPtr intPtrIUnkControl)
    {
	// These casts sit outside the try, so a non-Control pointer throws InvalidCastException
	// instead of returning 0.
	Control container = (Control)Marshal.GetObjectForIUnknown(intPtrIUnkContainer);
	Control control = (Control)Marshal.GetObjectForIUnknown(intPtrIUnkControl);
	try 
	{
	    container.Controls.Add(control);

	}
	catch (System.Exception) 
	{
	    return 0;
	}

	// The site is set only after a successful add. Every added control shares m_site, so
	// SetControlDesignMode acts on that one site for all of them.
	control.Site = m_site;

	return 1;
    }
    // remove control from container in infra diplay
    public int RemoveControlFromContainer(IntPtr intPtrIUnkContainer, IntPtr intPtrIUnkControl)
    {
	Control container = (Control)Marshal.GetObjectForIUnknown(intPtrIUnkContainer);
	Control control = (Control)Marshal.GetObjectForIUnknown(intPtrIUnkControl);
	try 
	{
	    container.Controls.Remove(control);
	}
	catch (System.Exception) 
	{
	    return 0;
	}

	return 1;
    }

    public void SetControlDesignMode([MarshalAs(UnmanagedType.U1)] bool designMode)
    {
	m_site.DesignMode = designMode;
    }
    
    // get control extent from diplay in infra
    public Size GetControlExtent(IntPtr intPtrIUnkControl)
    {
	Control control = (Control)Marshal.GetObjectForIUnknown(intPtrIUnkControl);
	Size controlExtent = control.Size;

	return controlExtent;
    }
    // update control extent by using of container in infra
    public void UpdateControlExtent(IntPtr intPtrIUnkContainer, IntPtr intPtrIUnkControl)
    {
	// The control is stretched to the container's full size; its location is not changed.
	Control container = (Control)Marshal.GetObjectForIUnknown(intPtrIUnkContainer);
	Control control = (Control)Marshal.GetObjectForIUnknown(intPtrIUnkControl);
	Size containerSize = container.Size;
	control.Size = containerSize;
    }

    public string GetAssemblyQualifiedNameFromIUnknown(IntPtr intPtrIUnk)
    {
	if (intPtrIUnk == IntPtr.Zero)
	{
	    return null;
	}

	Object obj = Marshal.GetObjectForIUnknown(intPtrIUnk);
	if (obj != null)
	{
	    return obj.GetType().AssemblyQualifiedName;
	}

	return null;
    }

    public IntPtr GetPropertyGrid(ref IntPtr intPtrWindowHandle, IntPtr intPtrIUnk, int a, int b, int c, int d)
    {
	PropertyGrid paraPropGrid = new PropertyGrid();
	// The four ints are passed to SetBounds as x, y, width and height.
	paraPropGrid.SetBounds(a, b, c, d);

	Object obj = Marshal.GetObjectForIUnknown(intPtrIUnk);
	paraPropGrid.SelectedObject = obj;
	// Reading Handle forces the grid's window to be created, so a valid HWND can be returned
	// through the ref.
	IntPtr hWnd = paraPropGrid.Handle;
	intPtrWindowHandle = hWnd;

	// The handle keeps the grid alive after this call returns; it must be freed by the caller.
	GCHandle gcHandle = GCHandle.Alloc(paraPropGrid);
	IntPtr aGCHandle = (IntPtr)gcHandle;
	return aGCHandle;
    }

    /* Private Methods */
    private void BindCustom(MemberInfo[] mis, 
				Object pObj,
				int numInArgs,
				Type[] types,
				object[] parameters,
				ref Object ppRetObj,
				ref Type ppReturnType)
    {
	bool isFound = false;

	int i;
	// Only methods whose parameter count equals numInArgs are considered. types must hold at least
	// numInArgs entries.
	for (i = 0; i < mis.Length; i++)
	{
                if (mis[i].MemberType == MemberTypes.Method)
                {
                    MethodInfo mi = (MethodInfo)mis[i];

                    ParameterInfo[] param = mi.GetParameters();
		    if (param == null || param.Length != numInArgs)
		    {
			// Check for next memberInfo
                        continue;
		    }	    

		    int j;
		    for (j = 0; j < numInArgs; j++)
		    {
			Type t = param[j].ParameterType; 
			// A parameter matches when its type equals types[j] exactly, or when it is by-ref and
			// its element type equals types[j]. isFound becomes true only when the last parameter
			// matches. The first mismatch moves on to the next member.
			if (!t.Equals(types[j]))
			{
			    if (t.IsByRef && t.HasElementType && t.GetElementType().Equals(types[j]))
			    {

				// If it's a ref type, checkt to see if it's the last one?
				if (j == numInArgs - 1)
				{
				    isFound = true;
				}
			    }
			    else
			    {
				// break from inner loop to check for next memberInfo
				break;
			    }
			}
			else
			{
			    if (j == numInArgs - 1)
			    {
				isFound = true;
			    }
			}
		    }
                    
		    // The first matching method is invoked on pObj, which is null for static calls.
		    // Exceptions it throws arrive wrapped in TargetInvocationException.
		    if (isFound)
		    {
			// Invoke member
			ppRetObj = mi.Invoke(pObj,
			    parameters);
			ppReturnType = mi.ReturnType;

			// break from the loop to end the call
			break;
		    }
		}
	}
	    
	// If no candidate matches, MissingMemberException is thrown and both refs keep their passed
	// values.
	if (!isFound)
	{
	    throw new MissingMemberException();		
	}
    }
    
    private Object VeeTimeToDotNetTime(Object from)
    {
	// The Vee value is read as whole seconds. Two days (172800 seconds) are subtracted and the
	// rest is scaled by 10^7 into 100-nanosecond DateTime ticks. An input of 172800 gives
	// DateTime.MinValue, and 259200 gives one day later. Inputs below 172800 give negative ticks,
	// which the DateTime constructor rejects.
	long vee_sec = (long)Convert.ChangeType(from, typeof(long));
	DateTime ret = new DateTime((vee_sec - 2 * m_secondsPerDay) * 10000000);
	
	return ret;
    }

    #region Select Control Button Event Handlers

    // user closes the control property form
    private void ControlPropButton_Click(object sender, EventArgs e)
    {
	// Closing with Cancel ends a modal ShowDialog with DialogResult.Cancel.
	m_controlPropForm.DialogResult = DialogResult.Cancel;
	m_controlPropForm.Close();
    }

    #endregion
    
    public void __dtor()
    {
        // After this call the runtime will not run a finalizer for this instance.
        GC.SuppressFinalize(this);
    }

    private object m_managed2Vee;  // INetManagedToVeeCallback interface 
    private string m_veeRunAssemblyPath;
    private AssemblyReflector m_reflector;
    private XMLDocParser m_xmlParser;
    private Vee2NetEvent m_vee2NetEvent;
    // used in container display in infra
    private ControlSite m_site;

    private ArrayList m_rawImages;
    private ImageList m_images;

    private ArrayList m_rawToolBarImages;
    private ImageList m_toolBarImages;

    private DotNetSelectTypeDlg  m_selectTypeDlg;

    private Form m_controlPropForm;
    private PropertyGrid m_controlPropGrid;
    private string m_lastControlPropName;
    private int m_controlIsDirty;

    /// <summary>
    /// Both flag sets match public members case-insensitively; they differ only in instance versus
    /// static.
    /// </summary>
    private const BindingFlags m_instanceBindingFlags = BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public;
    private const BindingFlags m_staticBindingFlags = BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public;

    /// <summary>
    /// Equals 86400, used by VeeTimeToDotNetTime.
    /// </summary>
    private const int m_secondsPerDay = 60 * 60 * 24;
    // cached property box location
    private static int m_propX = 0;
    private static int m_propY = 0;
    private static int m_propWidth = 0;
    private static int m_propHeight = 0;

}
