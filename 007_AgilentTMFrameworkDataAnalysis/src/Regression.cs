/*
 * Fits curves to (x, y) data by least squares: a straight line y = c0 + c1·x, an exponential y =
 * c0·e^(c1·x), a logarithmic curve y = c0 + c1·ln x, a power curve y = c0·x^c1, and polynomials.
 * Each model accepts its data in four forms: evenly spaced y values with a start and a step, one
 * interleaved x, y array, separate x and y arrays, or an n-by-2 array. Most overloads reshape
 * their input and pass it on. The four two-coefficient models all end in CommonRegression, which
 * fits a line to log-transformed values where the model needs it. Polynomial overloads reshape
 * into rows and call CommonPolynomialRegression, and overloads that return fitted data evaluate
 * the model at the input x values once the coefficients are known. The nested QRDecomposition
 * exposes a rank test and the H and R factors of a stored factorization, and the private
 * constructor keeps outside code from creating instances.
 */
using System;namespace Agilent.TMFramework.DataAnalysis{public sealed partial class Regression{private Regression()
{
}
/// <summary>
/// Builds evenly spaced x values by repeated addition from xStart. With xStart 1, xInterval 0.5 and
/// three y values, x becomes 1, 1.5, 2. The separate-array overload then pairs these with yData and
/// fits y = c0 + c1·x.
/// </summary>
public static void LinearRegression(double[] yData,double xStart,double xInterval,out double c0,out double c1,out double goodness){if(yData==null){throw new System.ArgumentNullException("yData");}
// Length is an int compared against 0.0 after widening, so this rejects only a zero-length array.
// The message is the ArgEx_EmptyArray resource string formatted with the parameter name.
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
int numOfPts=yData.Length;
double[] xData=new double[numOfPts];
// The first slot can be written unconditionally because the empty check above guarantees at least
// one element. A single point still passes here and is rejected later by CommonRegression, which
// needs two pairs.
xData[0]=xStart;
for(int i=1;i<numOfPts;i++){xData[i]= xData[i-1]+xInterval;}
// Coefficients and goodness come straight from the x/y overload, which repeats the null and empty
// checks on both arrays before merging them.
LinearRegression(xData,yData,out c0,out c1,out goodness);return;}
/// <summary>
/// Returns only the fitted y values. The coefficients and goodness are computed into locals and
/// then dropped.
/// </summary>
public static void LinearRegression(double[] yData,double xStart,double xInterval,out double[] yFittedData){if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
int numOfPts=yData.Length;
double[] xData=new double[numOfPts];
double c0;
double c1;
double goodness;
xData[0]=xStart;
for(int i=1;i<numOfPts;i++){xData[i]= xData[i-1]+xInterval;}
// The generated xData is passed again as the xFittedData out argument. The variable then holds the
// fitted x array built by the callee, and that array is discarded because only yFittedData goes
// back to the caller.
LinearRegression(xData,yData,out c0,out c1,out goodness,out xData,out yFittedData);return;}
/// <summary>
/// Works like the previous overload but also returns c0, c1 and goodness. xFittedData receives the
/// x values and stays local.
/// </summary>
public static void LinearRegression(double[] yData,double xStart,double xInterval,out double c0,out double c1,out double goodness,out double[] yFittedData){if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
double[] xFittedData;
int numOfPts=yData.Length;
double[] xData=new double[numOfPts];
xData[0]=xStart;
for(int i=1;i<numOfPts;i++){xData[i]= xData[i-1]+xInterval;}
LinearRegression(xData,yData,out c0,out c1,out goodness,out xFittedData,out yFittedData);return;}
/// <summary>
/// Takes interleaved pairs x0, y0, x1, y1, and so on. Null, empty and single-pair input is rejected
/// inside CommonRegression rather than here.
/// </summary>
public static void LinearRegression(double[] xyData,out double c0,out double c1,out double goodness){CommonRegression(xyData,out c0,out c1,out goodness,RegressionType.Linear);return;}
/// <summary>
/// Convenience form that discards the coefficients and goodness and keeps only the interleaved
/// fitted array.
/// </summary>
public static void LinearRegression(double[] xyData,out double[] xyFittedData){double c0;
double c1;
double goodness;
LinearRegression(xyData,out c0,out c1,out goodness,out xyFittedData);
return;}
/// <summary>
/// The fitted output keeps the interleaved layout and the input length. Each even slot copies the x
/// value, and the following odd slot holds the line's value at that x.
/// </summary>
public static void LinearRegression(double[] xyData,out double c0,out double c1,out double goodness,out double[] xyFittedData){if(xyData==null){throw new System.ArgumentNullException("xyData");}
if(xyData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xyData");throw new System.ArgumentException(throwMsg);}
// The coefficients must exist before the loop below, which evaluates the fitted line at each input
// x instead of copying the measured y values.
CommonRegression(xyData,out c0,out c1,out goodness,RegressionType.Linear);
xyFittedData=new double[xyData.Length];
// The loop steps two at a time and writes slot i+1, so it relies on an even length. With an odd
// length, the last write falls past the end and raises IndexOutOfRangeException after the fit has
// been computed.
for(int i=0;i<xyData.Length;i+= 2 ){xyFittedData[i]=xyData[i];
xyFittedData[i+1]=c0+c1*xyData[i];}
return;}
/// <summary>
/// Accepts parallel x and y arrays of equal length and merges them into the interleaved form that
/// CommonRegression reads.
/// </summary>
public static void LinearRegression(double[] xData,double[] yData,out double c0,out double c1,out double goodness){if(xData==null){throw new System.ArgumentNullException("xData");}
if(xData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xData");throw new System.ArgumentException(throwMsg);}
if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
// For n points xyLength is 2n, so the loop below runs n times. With xData {1, 2} and yData {5, 7},
// xyData becomes {1, 5, 2, 7}.
int xyLength=xData.Length+yData.Length;
double[] xyData=new double[xyLength];
int index=System.Convert.ToInt32(0);
for(int i=0;i<xyLength/2;i++){xyData[index]=xData[i];xyData[index+1]=yData[i];index=index+2;}
// Only the coefficients and goodness are produced; no fitted values are built in this overload.
CommonRegression(xyData,out c0,out c1,out goodness,RegressionType.Linear);
return;}
/// <summary>
/// Convenience form returning just the fitted x and y arrays from the full overload below.
/// </summary>
public static void LinearRegression(double[] xData,double[] yData,out double[] xFittedData,out double[] yFittedData){double c0;
double c1;
double goodness;
LinearRegression(xData,yData,out c0,out c1,out goodness,out xFittedData,out yFittedData);
return;}
/// <summary>
/// Performs the same validation and merge as the coefficient-only overload, then builds two
/// separate fitted arrays from the merged copy.
/// </summary>
public static void LinearRegression(double[] xData,double[] yData,out double c0,out double c1,out double goodness,out double[] xFittedData,out double[] yFittedData){if(xData==null){throw new System.ArgumentNullException("xData");}
if(xData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xData");throw new System.ArgumentException(throwMsg);}
if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
int xyLength=xData.Length+yData.Length;
double[] xyData=new double[xyLength];
int index=System.Convert.ToInt32(0);
int copyIndex=System.Convert.ToInt32(0);
for(int i=0;i<xyLength/2;i++){xyData[index]=xData[i];xyData[index+1]=yData[i];index=index+2;}
// Both output arrays have n = xyData.Length / 2 entries. The x values are read back from the even
// slots of the merged copy, so xFittedData is a new array whose contents match xData.
CommonRegression(xyData,out c0,out c1,out goodness,RegressionType.Linear);xFittedData=new double[xyData.Length/2];
yFittedData=new double[xyData.Length/2];
// copyIndex walks the even slots 0, 2, 4 while i counts points. For c0 = 0, c1 = 2 and x {1, 2,
// 3}, yFittedData is {2, 4, 6}.
for(int i=0;i<xyData.Length/2;i++){xFittedData[i]=xyData[copyIndex];yFittedData[i]=c0+c1*xyData[copyIndex];copyIndex=copyIndex+2;}
return;}
/// <summary>
/// Takes an n-by-2 array with x in column 0 and y in column 1. Length on a rectangular array is the
/// total element count, so arrayLength / 2 equals the row count only when there are exactly two
/// columns.
/// </summary>
[System.CLSCompliant(false)]
public static void LinearRegression(double[,] xyData,out double c0,out double c1,out double goodness){if(xyData==null){throw new System.ArgumentNullException("xyData");}
if(xyData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xyData");throw new System.ArgumentException(throwMsg);}
int arrayLength=xyData.Length;
double[] mergedArray=new double[arrayLength];
int index=System.Convert.ToInt32(0);
// row is reset to 0 on every pass, so it acts as the column offset. Each row i contributes
// xyData[i,0] and then xyData[i,1] to the flat array, giving the same interleaved layout the
// one-dimensional overloads use.
int row=System.Convert.ToInt16(0);
for(int i=0;i<arrayLength/2;i++){mergedArray[index]=xyData[i,row];mergedArray[index+1]=xyData[i,row+1];index=index+2;row=System.Convert.ToInt16(0);}
// The flattened copy is fitted as a straight line; the two-dimensional input itself is only read.
CommonRegression(mergedArray,out c0,out c1,out goodness,RegressionType.Linear);
return;}
/// <summary>
/// Convenience form that keeps only the two-column fitted array.
/// </summary>
public static void LinearRegression(double[,] xyData,out double[,] xyFittedData){double c0; double c1; double goodness;
LinearRegression(xyData,out c0,out c1,out goodness,out xyFittedData);
return;}
/// <summary>
/// Validates and flattens the input exactly like the coefficient-only two-dimensional overload,
/// then rebuilds a two-column result.
/// </summary>
public static void LinearRegression(double[,] xyData,out double c0,out double c1,out double goodness,out double[,] xyFittedData){if(xyData==null){throw new System.ArgumentNullException("xyData");}
if(xyData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xyData");throw new System.ArgumentException(throwMsg);}
int arrayLength=xyData.Length;
double[] mergedArray=new double[arrayLength];
int index=System.Convert.ToInt32(0);
int row=System.Convert.ToInt16(0);
for(int i=0;i<arrayLength/2;i++){mergedArray[index]=xyData[i,row];mergedArray[index+1]=xyData[i,row+1];index=index+2;row=System.Convert.ToInt16(0);}
// The result is a new n-by-2 array. Column 0 repeats the input x values taken from mergedArray,
// and column 1 holds c0 + c1·x.
CommonRegression(mergedArray,out c0,out c1,out goodness,RegressionType.Linear);xyFittedData=new double[xyData.Length/2,2];
// Both index and row are reset to zero so that reading mergedArray starts again at its first x
// value.
row=index=System.Convert.ToInt16(0);
// index advances by two per row, landing on each x in the flat copy. row stays 0 and selects
// columns 0 and 1 of the output.
for(int i=0;i<xyData.Length/2;i++){xyFittedData[i,row]=mergedArray[index];xyFittedData[i,row+1]=c0+c1*mergedArray[index];index+=2;row=System.Convert.ToInt16(0);}
return;}
/// <summary>
/// Models y = c0·e^(c1·x). x is generated as in the linear case, and CommonRegression later
/// requires every y to be greater than zero because it fits a line to ln y.
/// </summary>
public static void ExponentialRegression(double[] yData,double xStart,double xInterval,out double c0,out double c1,out double goodness){if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
int numOfPts=yData.Length;
double[] xData=new double[numOfPts];
xData[0]=xStart;
for(int i=1;i<numOfPts;i++){xData[i]= xData[i-1]+xInterval;}
// Delegates to the separate-array exponential overload, which merges the arrays and runs the
// log-based fit.
ExponentialRegression(xData,yData,out c0,out c1,out goodness);return;}
public static void ExponentialRegression(double[] yData,double xStart,double xInterval,out double[] yFittedData){if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
int numOfPts=yData.Length;
double[] xData=new double[numOfPts];
double c0;
double c1;
double goodness;
xData[0]=xStart;
for(int i=1;i<numOfPts;i++){xData[i]= xData[i-1]+xInterval;}
// As in the linear counterpart, xData is reused as the out target for the fitted x array. Only the
// fitted y values reach the caller.
ExponentialRegression(xData,yData,out c0,out c1,out goodness,out xData,out yFittedData);return;}
public static void ExponentialRegression(double[] yData,double xStart,double xInterval,out double c0,out double c1,out double goodness,out double[] yFittedData){if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
double[] xFittedData;
int numOfPts=yData.Length;
double[] xData=new double[numOfPts];
xData[0]=xStart;
for(int i=1;i<numOfPts;i++){xData[i]= xData[i-1]+xInterval;}
// Returns the coefficients and goodness along with the fitted y values. The fitted x array stays
// local.
ExponentialRegression(xData,yData,out c0,out c1,out goodness,out xFittedData,out yFittedData);return;}
/// <summary>
/// Interleaved input goes to CommonRegression without its own checks. That method rejects null,
/// empty and single-pair input as well as any y that is zero or negative.
/// </summary>
public static void ExponentialRegression(double[] xyData,out double c0,out double c1,out double goodness){CommonRegression(xyData,out c0,out c1,out goodness,RegressionType.Exponential);return;}
public static void ExponentialRegression(double[] xyData,out double[] xyFittedData){double c0;
double c1;
double goodness;
ExponentialRegression(xyData,out c0,out c1,out goodness,out xyFittedData);
return;}
/// <summary>
/// A non-positive y makes CommonRegression throw before any fitted array is allocated.
/// </summary>
public static void ExponentialRegression(double[] xyData,out double c0,out double c1,out double goodness,out double[] xyFittedData){if(xyData==null){throw new System.ArgumentNullException("xyData");}
if(xyData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xyData");throw new System.ArgumentException(throwMsg);}
CommonRegression(xyData,out c0,out c1,out goodness,RegressionType.Exponential);
xyFittedData=new double[xyData.Length];
for(int i=0;i<xyData.Length;i+= 2 ){xyFittedData[i]=xyData[i];
// Fitted y is computed in the original scale as c0·exp(c1·x), not in the log scale used for
// fitting. With c0 = 1 and c1 = 1, x = 0 gives 1 and x = 1 gives e.
xyFittedData[i+1]=c0*System.Math.Exp(c1*xyData[i]);}
return;}
/// <summary>
/// The merge is the same as in the linear case; only the regression type passed to CommonRegression
/// changes.
/// </summary>
public static void ExponentialRegression(double[] xData,double[] yData,out double c0,out double c1,out double goodness){if(xData==null){throw new System.ArgumentNullException("xData");}
if(xData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xData");throw new System.ArgumentException(throwMsg);}
if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
int xyLength=xData.Length+yData.Length;
double[] xyData=new double[xyLength];
int index=System.Convert.ToInt32(0);
// Pairs x[i] with y[i] at slots 2i and 2i+1 so that CommonRegression can read them as consecutive
// pairs.
for(int i=0;i<xyLength/2;i++){xyData[index]=xData[i];xyData[index+1]=yData[i];index=index+2;}
CommonRegression(xyData,out c0,out c1,out goodness,RegressionType.Exponential);
return;}
public static void ExponentialRegression(double[] xData,double[] yData,out double[] xFittedData,out double[] yFittedData){double c0;
double c1;
double goodness;
ExponentialRegression(xData,yData,out c0,out c1,out goodness,out xFittedData,out yFittedData);
return;}
/// <summary>
/// Returns coefficients, goodness and both fitted arrays for the exponential model.
/// </summary>
public static void ExponentialRegression(double[] xData,double[] yData,out double c0,out double c1,out double goodness,out double[] xFittedData,out double[] yFittedData){if(xData==null){throw new System.ArgumentNullException("xData");}
if(xData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xData");throw new System.ArgumentException(throwMsg);}
if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
int xyLength=xData.Length+yData.Length;
double[] xyData=new double[xyLength];
int index=System.Convert.ToInt32(0);
int copyIndex=System.Convert.ToInt32(0);
for(int i=0;i<xyLength/2;i++){xyData[index]=xData[i];xyData[index+1]=yData[i];index=index+2;}
// Output sizes equal the point count n. xFittedData copies the even slots of the merged array.
CommonRegression(xyData,out c0,out c1,out goodness,RegressionType.Exponential);xFittedData=new double[xyData.Length/2];
yFittedData=new double[xyData.Length/2];
// Each fitted y is c0·e^(c1·x) at the matching x, read through copyIndex, which steps over the
// interleaved pairs.
for(int i=0;i<xyData.Length/2;i++){xFittedData[i]=xyData[copyIndex];yFittedData[i]=c0*System.Math.Exp(c1*xyData[copyIndex]);copyIndex=copyIndex+2;}
return;}
/// <summary>
/// Two-column form of the exponential fit. The array is flattened row by row with column 0 as x and
/// column 1 as y.
/// </summary>
[System.CLSCompliant(false)]
public static void ExponentialRegression(double[,] xyData,out double c0,out double c1,out double goodness){if(xyData==null){throw new System.ArgumentNullException("xyData");}
if(xyData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xyData");throw new System.ArgumentException(throwMsg);}
int arrayLength=xyData.Length;
double[] mergedArray=new double[arrayLength];
int index=System.Convert.ToInt32(0);
int row=System.Convert.ToInt16(0);
// row stays 0 throughout, so every row contributes columns 0 and 1 in turn to the flat copy.
for(int i=0;i<arrayLength/2;i++){mergedArray[index]=xyData[i,row];mergedArray[index+1]=xyData[i,row+1];index=index+2;row=System.Convert.ToInt16(0);}
CommonRegression(mergedArray,out c0,out c1,out goodness,RegressionType.Exponential);
return;}
public static void ExponentialRegression(double[,] xyData,out double[,] xyFittedData){double c0;
double c1;
double goodness;
ExponentialRegression(xyData,out c0,out c1,out goodness,out xyFittedData);
return;}
/// <summary>
/// Builds the flat copy, fits it, then writes an n-by-2 result with the original x values and the
/// fitted exponential values.
/// </summary>
public static void ExponentialRegression(double[,] xyData,out double c0,out double c1,out double goodness,out double[,] xyFittedData){if(xyData==null){throw new System.ArgumentNullException("xyData");}
if(xyData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xyData");throw new System.ArgumentException(throwMsg);}
int arrayLength=xyData.Length;
double[] mergedArray=new double[arrayLength];
int index=System.Convert.ToInt32(0);
int row=System.Convert.ToInt16(0);
for(int i=0;i<arrayLength/2;i++){mergedArray[index]=xyData[i,row];mergedArray[index+1]=xyData[i,row+1];index=index+2;row=System.Convert.ToInt16(0);}
CommonRegression(mergedArray,out c0,out c1,out goodness,RegressionType.Exponential);xyFittedData=new double[xyData.Length/2,2];
row=index=System.Convert.ToInt16(0);
// Column 1 gets c0·exp(c1·x) for the x stored at mergedArray[index], and index moves two slots per
// row.
for(int i=0;i<xyData.Length/2;i++){xyFittedData[i,row]=mergedArray[index];xyFittedData[i,row+1]=c0*System.Math.Exp(c1*mergedArray[index]);index+=2;row=System.Convert.ToInt16(0);}
return;}
/// <summary>
/// Models y = c0 + c1·ln x. Every x must be positive because CommonRegression takes the natural log
/// of each one.
/// </summary>
public static void LogarithmicRegression(double[] yData,double xStart,double xInterval,out double c0,out double c1,out double goodness){if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
int numOfPts=yData.Length;
double[] xData=new double[numOfPts];
// Only a zero start is rejected here. A negative xStart, or a step that makes a later x zero or
// negative, is caught in CommonRegression when it takes the log of each x.
if(xStart == System.Convert.ToDouble(0))
{throw new System.ArgumentException(ResMgr.GetString("ArgEx_MustBeGreaterThanZero"), "xStart");}
xData[0]=xStart;
for(int i=1;i<numOfPts;i++){xData[i]= xData[i-1]+xInterval;}
// Delegates to the separate-array logarithmic overload once the evenly spaced x values exist.
LogarithmicRegression(xData,yData,out c0,out c1,out goodness);return;}
/// <summary>
/// Fitted-only form; the coefficients and goodness computed below are dropped.
/// </summary>
public static void LogarithmicRegression(double[] yData,double xStart,double xInterval,out double[] yFittedData){if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
int numOfPts=yData.Length;
double[] xData=new double[numOfPts];
double c0;
double c1;
double goodness;
// This is the same zero-start guard as above. It is checked after the local declarations and
// before the x values are generated.
if(xStart == System.Convert.ToDouble(0))
{throw new System.ArgumentException(ResMgr.GetString("ArgEx_MustBeGreaterThanZero"), "xStart");}
xData[0]=xStart;
for(int i=1;i<numOfPts;i++){xData[i]= xData[i-1]+xInterval;}
// xData is replaced by the callee's fitted x array through the out argument and then discarded.
LogarithmicRegression(xData,yData,out c0,out c1,out goodness,out xData,out yFittedData);return;}
public static void LogarithmicRegression(double[] yData,double xStart,double xInterval,out double c0,out double c1,out double goodness,out double[] yFittedData){if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
double[] xFittedData;
int numOfPts=yData.Length;
double[] xData=new double[numOfPts];
// Rejects a zero start before building x, so Math.Log never sees an x of exactly zero coming from
// xStart.
if(xStart == System.Convert.ToDouble(0))
{throw new System.ArgumentException(ResMgr.GetString("ArgEx_MustBeGreaterThanZero"), "xStart");}
xData[0]=xStart;
for(int i=1;i<numOfPts;i++){xData[i]= xData[i-1]+xInterval;}
// Returns coefficients, goodness and fitted y values. The fitted x values stay in a local.
LogarithmicRegression(xData,yData,out c0,out c1,out goodness,out xFittedData,out yFittedData);return;}
/// <summary>
/// Interleaved input with no local checks. CommonRegression validates it and rejects any x that is
/// zero or negative.
/// </summary>
public static void LogarithmicRegression(double[] xyData,out double c0,out double c1,out double goodness){CommonRegression(xyData,out c0,out c1,out goodness,RegressionType.Logarithmic);return;}
public static void LogarithmicRegression(double[] xyData,out double[] xyFittedData){double c0;
double c1;
double goodness;
LogarithmicRegression(xyData,out c0,out c1,out goodness,out xyFittedData);
return;}
/// <summary>
/// Checks for null and empty input before fitting, then builds an interleaved fitted array of the
/// same length as the input.
/// </summary>
public static void LogarithmicRegression(double[] xyData,out double c0,out double c1,out double goodness,out double[] xyFittedData){if(xyData==null){throw new System.ArgumentNullException("xyData");}
if(xyData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xyData");throw new System.ArgumentException(throwMsg);}
CommonRegression(xyData,out c0,out c1,out goodness,RegressionType.Logarithmic);
xyFittedData=new double[xyData.Length];
for(int i=0;i<xyData.Length;i+= 2 ){xyFittedData[i]=xyData[i];
// Math.Log is the natural logarithm, which matches the transform CommonRegression applied to x, so
// the fitted values lie on the fitted curve. Every x here is positive, because the fit would
// otherwise have thrown.
xyFittedData[i+1]=c0+c1*System.Math.Log(xyData[i]);}
return;}
/// <summary>
/// Merges parallel arrays and fits the logarithmic model; no fitted values are produced.
/// </summary>
public static void LogarithmicRegression(double[] xData,double[] yData,out double c0,out double c1,out double goodness){if(xData==null){throw new System.ArgumentNullException("xData");}
if(xData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xData");throw new System.ArgumentException(throwMsg);}
if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
int xyLength=xData.Length+yData.Length;
double[] xyData=new double[xyLength];
int index=System.Convert.ToInt32(0);
// For x {1, 2} and y {0, 3} the merged array is {1, 0, 2, 3}.
for(int i=0;i<xyLength/2;i++){xyData[index]=xData[i];xyData[index+1]=yData[i];index=index+2;}
CommonRegression(xyData,out c0,out c1,out goodness,RegressionType.Logarithmic);
return;}
public static void LogarithmicRegression(double[] xData,double[] yData,out double[] xFittedData,out double[] yFittedData){double c0;
double c1;
double goodness;
LogarithmicRegression(xData,yData,out c0,out c1,out goodness,out xFittedData,out yFittedData);
return;}
/// <summary>
/// Returns coefficients, goodness and both fitted arrays for the logarithmic model.
/// </summary>
public static void LogarithmicRegression(double[] xData,double[] yData,out double c0,out double c1,out double goodness,out double[] xFittedData,out double[] yFittedData){if(xData==null){throw new System.ArgumentNullException("xData");}
if(xData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xData");throw new System.ArgumentException(throwMsg);}
if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
int xyLength=xData.Length+yData.Length;
double[] xyData=new double[xyLength];
int index=System.Convert.ToInt32(0);
int copyIndex=System.Convert.ToInt32(0);
for(int i=0;i<xyLength/2;i++){xyData[index]=xData[i];xyData[index+1]=yData[i];index=index+2;}
// Both outputs get n entries, where n is half the merged length.
CommonRegression(xyData,out c0,out c1,out goodness,RegressionType.Logarithmic);xFittedData=new double[xyData.Length/2];
yFittedData=new double[xyData.Length/2];
// Each fitted y is c0 + c1·ln x evaluated at the x value read from copyIndex.
for(int i=0;i<xyData.Length/2;i++){xFittedData[i]=xyData[copyIndex];yFittedData[i]=c0+c1*System.Math.Log(xyData[copyIndex]);copyIndex=copyIndex+2;}
return;}
[System.CLSCompliant(false)]
public static void LogarithmicRegression(double[,] xyData,out double c0,out double c1,out double goodness){if(xyData==null){throw new System.ArgumentNullException("xyData");}
if(xyData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xyData");throw new System.ArgumentException(throwMsg);}
int arrayLength=xyData.Length;
double[] mergedArray=new double[arrayLength];
int index=System.Convert.ToInt32(0);
int row=System.Convert.ToInt16(0);
// Interleaves column 0 and column 1 row by row into mergedArray.
for(int i=0;i<arrayLength/2;i++){mergedArray[index]=xyData[i,row];mergedArray[index+1]=xyData[i,row+1];index=index+2;row=System.Convert.ToInt16(0);}
CommonRegression(mergedArray,out c0,out c1,out goodness,RegressionType.Logarithmic);
return;}
public static void LogarithmicRegression(double[,] xyData,out double[,] xyFittedData){double c0;
double c1;
double goodness;
LogarithmicRegression(xyData,out c0,out c1,out goodness,out xyFittedData);
return;}
/// <summary>
/// Flattens, fits, and writes an n-by-2 result holding x and c0 + c1·ln x.
/// </summary>
public static void LogarithmicRegression(double[,] xyData,out double c0,out double c1,out double goodness,out double[,] xyFittedData){if(xyData==null){throw new System.ArgumentNullException("xyData");}
if(xyData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xyData");throw new System.ArgumentException(throwMsg);}
int arrayLength=xyData.Length;
double[] mergedArray=new double[arrayLength];
int index=System.Convert.ToInt32(0);
int row=System.Convert.ToInt16(0);
for(int i=0;i<arrayLength/2;i++){mergedArray[index]=xyData[i,row];mergedArray[index+1]=xyData[i,row+1];index=index+2;row=System.Convert.ToInt16(0);}
CommonRegression(mergedArray,out c0,out c1,out goodness,RegressionType.Logarithmic);xyFittedData=new double[xyData.Length/2,2];
row=index=System.Convert.ToInt16(0);
// Column 0 keeps the x value and column 1 gets the logarithmic value computed from that same x.
for(int i=0;i<xyData.Length/2;i++){xyFittedData[i,row]=mergedArray[index];xyFittedData[i,row+1]=c0+c1*System.Math.Log(mergedArray[index]);index+=2;row=System.Convert.ToInt16(0);}
return;}
/// <summary>
/// Models y = c0·x^c1. CommonRegression takes logs of both x and y, so every x and every y must be
/// positive.
/// </summary>
public static void PowerRegression(double[] yData,double xStart,double xInterval,out double c0,out double c1,out double goodness){if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
int numOfPts=yData.Length;
double[] xData=new double[numOfPts];
// Only a zero start is caught here. Negative x values, or non-positive y values, are rejected
// later by CommonRegression.
if(xStart == System.Convert.ToDouble(0))
{throw new System.ArgumentException(ResMgr.GetString("ArgEx_MustBeGreaterThanZero"), "xStart");}
xData[0]=xStart;
for(int i=1;i<numOfPts;i++){xData[i]= xData[i-1]+xInterval;}
// Delegates to the separate-array power overload once x has been generated.
PowerRegression(xData,yData,out c0,out c1,out goodness);return;}
/// <summary>
/// In this overload the zero-start check runs before any arrays are allocated. The coefficients,
/// goodness and fitted x values are then discarded.
/// </summary>
public static void PowerRegression(double[] yData,double xStart,double xInterval,out double[] yFittedData){if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
if(xStart == System.Convert.ToDouble(0))
{throw new System.ArgumentException(ResMgr.GetString("ArgEx_MustBeGreaterThanZero"), "xStart");}
double[] xFittedData;
int numOfPts=yData.Length;
double[] xData=new double[numOfPts];
double c0;
double c1;
double goodness;
xData[0]=xStart;
for(int i=1;i<numOfPts;i++){xData[i]= xData[i-1]+xInterval;}
// Hands the generated x on and keeps only yFittedData for the caller.
PowerRegression(xData,yData,out c0,out c1,out goodness,out xFittedData,out yFittedData);return;}
/// <summary>
/// Returns the power-model coefficients and goodness together with the fitted y values for evenly
/// spaced x.
/// </summary>
public static void PowerRegression(double[] yData,double xStart,double xInterval,out double c0,out double c1,out double goodness,out double[] yFittedData){if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
if(xStart == System.Convert.ToDouble(0))
{throw new System.ArgumentException(ResMgr.GetString("ArgEx_MustBeGreaterThanZero"), "xStart");}
double[] xFittedData;
int numOfPts=yData.Length;
double[] xData=new double[numOfPts];
xData[0]=xStart;
for(int i=1;i<numOfPts;i++){xData[i]= xData[i-1]+xInterval;}
// xFittedData receives a copy of the generated x values and stays local.
PowerRegression(xData,yData,out c0,out c1,out goodness,out xFittedData,out yFittedData);return;}
/// <summary>
/// Interleaved input with no local checks; CommonRegression applies the null, empty, pair-count and
/// positivity rules.
/// </summary>
public static void PowerRegression(double[] xyData,out double c0,out double c1,out double goodness){CommonRegression(xyData,out c0,out c1,out goodness,RegressionType.Power);return;}
public static void PowerRegression(double[] xyData,out double[] xyFittedData){double c0;
double c1;
double goodness;
PowerRegression(xyData,out c0,out c1,out goodness,out xyFittedData);
return;}
/// <summary>
/// Fits first and then evaluates c0·x^c1 at each x, keeping the interleaved layout.
/// </summary>
public static void PowerRegression(double[] xyData,out double c0,out double c1,out double goodness,out double[] xyFittedData){if(xyData==null){throw new System.ArgumentNullException("xyData");}
if(xyData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xyData");throw new System.ArgumentException(throwMsg);}
CommonRegression(xyData,out c0,out c1,out goodness,RegressionType.Power);
xyFittedData=new double[xyData.Length];
for(int i=0;i<xyData.Length;i+= 2 ){xyFittedData[i]=xyData[i];
// These two checks guard the cases where Math.Pow gives no finite real result. A negative base
// with a fractional exponent gives NaN, and a zero base with a negative exponent gives infinity.
// The test c1 != Math.Floor(c1) detects a fractional exponent, and the exception reports the
// offending x value.
if((xyData[i]<0) && (c1!=System.Math.Floor(c1)))
{throw new System.ArgumentOutOfRangeException("xyData", xyData[i], ResMgr.GetString("ArgEx_NegRaisedToNonInt"));}
if((xyData[i]==0) && (c1<0))
{throw new System.ArgumentOutOfRangeException("xyData", xyData[i], ResMgr.GetString("ArgEx_ZeroRaisedToNeg"));}
// Each odd slot holds c0·x^c1. For c0 = 2, c1 = 2 and x = 3 that is 18.
xyFittedData[i+1]=c0*System.Math.Pow(xyData[i],c1);}
return;}
/// <summary>
/// Merges parallel arrays and fits the power model, returning only the coefficients and goodness.
/// </summary>
public static void PowerRegression(double[] xData,double[] yData,out double c0,out double c1,out double goodness){if(xData==null){throw new System.ArgumentNullException("xData");}
if(xData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xData");throw new System.ArgumentException(throwMsg);}
if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
int xyLength=xData.Length+yData.Length;
double[] xyData=new double[xyLength];
int index=System.Convert.ToInt32(0);
// Pairs x[i] with y[i] in slots 2i and 2i+1 for CommonRegression.
for(int i=0;i<xyLength/2;i++){xyData[index]=xData[i];xyData[index+1]=yData[i];index=index+2;}
CommonRegression(xyData,out c0,out c1,out goodness,RegressionType.Power);
return;}
public static void PowerRegression(double[] xData,double[] yData,out double[] xFittedData,out double[] yFittedData){double c0;
double c1;
double goodness;
PowerRegression(xData,yData,out c0,out c1,out goodness,out xFittedData,out yFittedData);
return;}
/// <summary>
/// Returns coefficients, goodness and both fitted arrays for the power model.
/// </summary>
public static void PowerRegression(double[] xData,double[] yData,out double c0,out double c1,out double goodness,out double[] xFittedData,out double[] yFittedData){if(xData==null){throw new System.ArgumentNullException("xData");}
if(xData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xData");throw new System.ArgumentException(throwMsg);}
if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
int xyLength=xData.Length+yData.Length;
double[] xyData=new double[xyLength];
int index=System.Convert.ToInt32(0);
int copyIndex=System.Convert.ToInt32(0);
for(int i=0;i<xyLength/2;i++){xyData[index]=xData[i];xyData[index+1]=yData[i];index=index+2;}
// Both outputs are sized to the point count, taken as half the merged length.
CommonRegression(xyData,out c0,out c1,out goodness,RegressionType.Power);xFittedData=new double[xyData.Length/2];
yFittedData=new double[xyData.Length/2];
for(int i=0;i<xyData.Length/2;i++){xFittedData[i]=xyData[copyIndex];
if((xyData[i]<0) && (c1!=System.Math.Floor(c1)))
{throw new System.ArgumentOutOfRangeException("xyData", xyData[i], ResMgr.GetString("ArgEx_NegRaisedToNonInt"));}
if((xyData[i]==0) && (c1<0))
{throw new System.ArgumentOutOfRangeException("xyData", xyData[i], ResMgr.GetString("ArgEx_ZeroRaisedToNeg"));}
// yFittedData[i] is evaluated at xyData[copyIndex], the x value of point i, and copyIndex then
// moves to the next pair.
yFittedData[i]=c0*System.Math.Pow(xyData[copyIndex],c1);copyIndex=copyIndex+2;}
return;}
[System.CLSCompliant(false)]
public static void PowerRegression(double[,] xyData,out double c0,out double c1,out double goodness){if(xyData==null){throw new System.ArgumentNullException("xyData");}
if(xyData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xyData");throw new System.ArgumentException(throwMsg);}
int arrayLength=xyData.Length;
double[] mergedArray=new double[arrayLength];
int index=System.Convert.ToInt32(0);
int row=System.Convert.ToInt16(0);
// row stays 0, so columns 0 and 1 of every row are copied into consecutive slots.
for(int i=0;i<arrayLength/2;i++){mergedArray[index]=xyData[i,row];mergedArray[index+1]=xyData[i,row+1];index=index+2;row=System.Convert.ToInt16(0);}
CommonRegression(mergedArray,out c0,out c1,out goodness,RegressionType.Power);
return;}
public static void PowerRegression(double[,] xyData,out double[,] xyFittedData){double c0;
double c1;
double goodness;
PowerRegression(xyData,out c0,out c1,out goodness,out xyFittedData);
return;}
/// <summary>
/// Flattens, fits, and writes an n-by-2 result holding x and c0·x^c1.
/// </summary>
public static void PowerRegression(double[,] xyData,out double c0,out double c1,out double goodness,out double[,] xyFittedData){if(xyData==null){throw new System.ArgumentNullException("xyData");}
if(xyData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xyData");throw new System.ArgumentException(throwMsg);}
int arrayLength=xyData.Length;
double[] mergedArray=new double[arrayLength];
int index=System.Convert.ToInt32(0);
int row=System.Convert.ToInt16(0);
for(int i=0;i<arrayLength/2;i++){mergedArray[index]=xyData[i,row];mergedArray[index+1]=xyData[i,row+1];index=index+2;row=System.Convert.ToInt16(0);}
// The output has xyData.Length / 2 rows and two columns, mirroring the input.
CommonRegression(mergedArray,out c0,out c1,out goodness,RegressionType.Power);xyFittedData=new double[xyData.Length/2,2];
row=index=System.Convert.ToInt16(0);
for(int i=0;i<xyData.Length/2;i++){xyFittedData[i,row]=mergedArray[index];
if((mergedArray[i]<0) && (c1!=System.Math.Floor(c1)))
{throw new System.ArgumentOutOfRangeException("xyData", mergedArray[i], ResMgr.GetString("ArgEx_NegRaisedToNonInt"));}
if((mergedArray[i]==0) && (c1<0))
{throw new System.ArgumentOutOfRangeException("xyData", mergedArray[i], ResMgr.GetString("ArgEx_ZeroRaisedToNeg"));}
// Column 1 is computed from mergedArray[index], the x of the current row, and index then advances
// by two.
xyFittedData[i,row+1]=c0*System.Math.Pow(mergedArray[index],c1);index+=2;row=System.Convert.ToInt16(0);}
return;}
/// <summary>
/// order is passed through unchecked to CommonPolynomialRegression. The evenly spaced x values are
/// generated the same way as for the other models.
/// </summary>
public static void PolynomialRegression(double[] yData,int order,double xStart,double xInterval,out double[] coeffValue,out double goodness){if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
int numOfPts=yData.Length;
double[] xData=new double[numOfPts];
xData[0]=xStart;
for(int i=1;i<numOfPts;i++){xData[i]= xData[i-1]+xInterval;}
// Delegates to the separate-array polynomial overload, which builds the row array the helper
// expects.
PolynomialRegression(xData,yData,order,out coeffValue,out goodness);return;}
public static void PolynomialRegression(double[] yData,int order,double xStart,double xInterval,out double[] yFittedData){if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
double goodness;
double[] coeffValue;
int numOfPts=yData.Length;
double[] xData=new double[numOfPts];
xData[0]=xStart;
for(int i=1;i<numOfPts;i++){xData[i]= xData[i-1]+xInterval;}
// xData is reused as the out target for the fitted x values, which are discarded; only yFittedData
// is returned.
PolynomialRegression(xData,yData,order,out coeffValue,out goodness,out xData,out yFittedData);return;}
public static void PolynomialRegression(double[] yData,int order,double xStart,double xInterval,out double[] coeffValue,out double goodness,out double[] yFittedData){if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
double[] xFittedData;
int numOfPts=yData.Length;
double[] xData=new double[numOfPts];
xData[0]=xStart;
for(int i=1;i<numOfPts;i++){xData[i]= xData[i-1]+xInterval;}
// Returns the coefficient array, goodness and fitted y values; the fitted x array stays local.
PolynomialRegression(xData,yData,order,out coeffValue,out goodness,out xFittedData,out yFittedData);return;}
/// <summary>
/// Interleaved input is reshaped into an n-by-2 array, because CommonPolynomialRegression works on
/// (x, y) rows. An odd trailing element is dropped by the integer division.
/// </summary>
public static void PolynomialRegression(double[] xyData,int order,out double[] coeffValue,out double goodness){if(xyData==null){throw new System.ArgumentNullException("xyData");}
if(xyData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xyData");throw new System.ArgumentException(throwMsg);}
int rowLength=xyData.Length/2;
double[,] data=new double[rowLength,2];
int index=System.Convert.ToInt32(0);
int row=System.Convert.ToInt16(0);
// index is reset to 0 on every pass, so it always addresses columns 0 and 1, while row advances by
// two through the flat array. For example, {1, 5, 2, 7} becomes rows (1, 5) and (2, 7).
for(int i=0;i<rowLength;i++){data[i,index]=xyData[row];data[i,index+1]=xyData[row+1];index=System.Convert.ToInt16(0);row=row+2;}
double[,] yFittedData;
// The fitted array the helper returns is discarded; only coeffValue and goodness go back to the
// caller.
CommonPolynomialRegression(data,order,out coeffValue,out goodness,out yFittedData);return;}
/// <summary>
/// Convenience form that keeps only the interleaved fitted data.
/// </summary>
public static void PolynomialRegression(double[] xyData,int order,out double[] xyFittedData){double[] coeffValue;
double goodness;
PolynomialRegression(xyData,order,out coeffValue,out goodness,out xyFittedData);
return;}
/// <summary>
/// Reshapes the interleaved input into rows, fits it, and flattens the helper's two-column fitted
/// result back into interleaved form.
/// </summary>
public static void PolynomialRegression(double[] xyData,int order,out double[] coeffValue,out double goodness,out double[] xyFittedData){if(xyData==null){throw new System.ArgumentNullException("xyData");}
if(xyData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xyData");throw new System.ArgumentException(throwMsg);}
int rowLength=xyData.Length/2;
double[,] data=new double[rowLength,2];
int index=System.Convert.ToInt32(0);
int row=System.Convert.ToInt16(0);
double[,] yFittedData;
for(int i=0;i<rowLength;i++){data[i,index]=xyData[row];data[i,index+1]=xyData[row+1];index=System.Convert.ToInt16(0);row=row+2;}
// Everything written to xyFittedData comes from the helper's fitted rows, not from the input
// array.
CommonPolynomialRegression(data,order,out coeffValue,out goodness,out yFittedData);
int xyFittedLength=xyData.Length;
// index and resultsRow restart at zero so the n-by-2 fitted array can be flattened back into
// interleaved order.
int resultsRow=index=System.Convert.ToInt16(0);
xyFittedData=new double[xyFittedLength];
// Each fitted row (x, y) goes to slots resultsRow and resultsRow + 1. The output therefore has the
// same length and layout as xyData and carries whatever x values the helper placed in column 0.
for(int i=0;i<rowLength;i++){xyFittedData[resultsRow]=yFittedData[i,index];xyFittedData[resultsRow+1]=yFittedData[i,index+1];index=System.Convert.ToInt16(0);resultsRow+= 2 ;
}return;}
/// <summary>
/// Builds the row array straight from parallel x and y arrays, without an interleaved step.
/// </summary>
public static void PolynomialRegression(double[] xData,double[] yData,int order,out double[] coeffValue,out double goodness){if(xData==null){throw new System.ArgumentNullException("xData");}
if(xData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xData");throw new System.ArgumentException(throwMsg);}
if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
int dataLength=xData.Length+yData.Length;
double[,] data=new double[dataLength/2,2];
int index=System.Convert.ToInt32(0);
double[,] yFittedData;
// Row i gets xData[i] in column 0 and yData[i] in column 1. The loop runs for half the combined
// length, which is n when both arrays hold n values.
for(int i=0;i<dataLength/2;i++){data[i,index]=xData[i];data[i,index+1]=yData[i];index=System.Convert.ToInt16(0);}
// Only the coefficients and goodness are kept; the helper's fitted rows are dropped.
CommonPolynomialRegression(data,order,out coeffValue,out goodness,out yFittedData);return;}
/// <summary>
/// Convenience form returning just the fitted x and y arrays.
/// </summary>
public static void PolynomialRegression(double[] xData,double[] yData,int order,out double[] xFittedData,out double[] yFittedData){double[] coeffValue;
double goodness;
PolynomialRegression(xData,yData,order,out coeffValue,out goodness,out xFittedData,out yFittedData);
return;}
/// <summary>
/// Returns coefficients, goodness and fitted data split into separate x and y arrays.
/// </summary>
public static void PolynomialRegression(double[] xData,double[] yData,int order,out double[] coeffValue,out double goodness,out double[] xFittedData,out double[] yFittedData){if(xData==null){throw new System.ArgumentNullException("xData");}
if(xData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xData");throw new System.ArgumentException(throwMsg);}
if(yData==null){throw new System.ArgumentNullException("yData");}
if(yData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"yData");throw new System.ArgumentException(throwMsg);}
int dataLength=xData.Length+yData.Length;
double[,] data=new double[dataLength/2,2];
int index=System.Convert.ToInt32(0);
double[,] fittedData;
for(int i=0;i<dataLength/2;i++){data[i,index]=xData[i];data[i,index+1]=yData[i];index=System.Convert.ToInt16(0);}
// data.Length / 2 is the row count n, because data has two columns, so both output arrays get n
// entries.
CommonPolynomialRegression(data,order,out coeffValue,out goodness,out fittedData);xFittedData=new double[data.Length/2];
yFittedData=new double[data.Length/2];
index=System.Convert.ToInt16(0);
// Column 0 of the helper's fitted array becomes xFittedData and column 1 becomes yFittedData.
// index stays 0 throughout.
for(int i=0;i<data.Length/2;i++){xFittedData[i]=fittedData[i,index];yFittedData[i]=fittedData[i,index+1];
index=System.Convert.ToInt16(0);}
return;}
/// <summary>
/// Two-column input is already in the row form the helper takes, so it is passed through after the
/// null and empty checks.
/// </summary>
[System.CLSCompliant(false)]
public static void PolynomialRegression(double[,] xyData,int order,out double[] coeffValue,out double goodness){if(xyData==null){throw new System.ArgumentNullException("xyData");}
if(xyData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xyData");throw new System.ArgumentException(throwMsg);}
double[,] yFittedData;
// The helper's fitted array is discarded; only coeffValue and goodness are returned.
CommonPolynomialRegression(xyData,order,out coeffValue,out goodness,out yFittedData);return;}
/// <summary>
/// Convenience form that keeps only the two-column fitted array.
/// </summary>
public static void PolynomialRegression(double[,] xyData,int order,out double[,] xyFittedData){double[] coeffValue;
double goodness;
PolynomialRegression(xyData,order,out coeffValue,out goodness,out xyFittedData);
return;}
public static void PolynomialRegression(double[,] xyData,int order,out double[] coeffValue,out double goodness,out double[,] xyFittedData){if(xyData==null){throw new System.ArgumentNullException("xyData");}
if(xyData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xyData");throw new System.ArgumentException(throwMsg);}
// The helper fills xyFittedData directly, so this overload returns the two-column result without
// reshaping it.
CommonPolynomialRegression(xyData,order,out coeffValue,out goodness,out xyFittedData);return;}
///<Summary>Takes an array of data points and fits a curve to that data depending on the input regressionType</Summary>
private static unsafe void CommonRegression(double[]xyData,out double c0,out double c1,out double goodness,RegressionType regressionType){if(xyData==null){throw new System.ArgumentNullException("xyData");}
// Fits a line by ordinary least squares to (X, Y), where X is x or ln x and Y is y or ln y
// depending on regressionType. Linear uses (x, y), Exponential (x, ln y), Logarithmic (ln x, y)
// and Power (ln x, ln y). The slope becomes c1 and the intercept becomes c0; for Exponential and
// Power the intercept is exponentiated back.
if(xyData.Length == System.Convert.ToDouble(0)){string throwMsg=System.String.Format(ResMgr.GetString("ArgEx_EmptyArray"),"xyData");throw new System.ArgumentException(throwMsg);}
// Strt and Ndeg fix the fit at degree 1, so Cn holds exactly two coefficients. i is the position
// in the flat array and advances by two per point, independently of the loop counter.
int Strt=System.Convert.ToInt32(0);
int i=System.Convert.ToInt32(0);
int Row;
double SumX;
double SumY;
double SumXY;
double SumXsqr;
double SumYsqr;
double MeanX;
double MeanY;
double SxyMean;
double SXsqr;
double SYsqr;
double xValue;
double yValue;
int Ndeg=System.Convert.ToInt32(1);
double[] x=new double[xyData.Length];
double[] Cn=new double[Ndeg+1];
// The work is done on a copy of the input. The pointer writes below therefore overwrite only the
// copy's first two slots and leave the caller's array unchanged.
xyData.CopyTo(x,System.Convert.ToInt32(0));
// Row is the number of complete pairs, so an odd trailing element is ignored. A line needs at
// least two pairs, and one pair or fewer raises ArgumentException.
Row=x.Length/2;
if(Row<=1){throw new System.ArgumentException(ResMgr.GetString("ArgEx_NumDataPoints"));
} SumX=SumY=SumXY= SumXsqr= SumYsqr= System.Convert.ToDouble(0);
// Each transform is checked before Math.Log. A zero or negative x under Logarithmic or Power, or a
// zero or negative y under Exponential or Power, raises ArgumentException naming xData or yData,
// and the first such point stops the fit.
for(int Index=System.Convert.ToInt32(0);Index<Row;Index++){xValue=x[i];yValue=x[i+ 1 ];if(regressionType ==Regression.RegressionType.Logarithmic || regressionType==Regression.RegressionType.Power){if(xValue > System.Convert.ToDouble(0))
{xValue=System.Math.Log(xValue);}
else{throw new System.ArgumentException(ResMgr.GetString("ArgEx_MustBeGreaterThanZero"), "xData");}
}if(regressionType ==Regression.RegressionType.Exponential || regressionType==Regression.RegressionType.Power){if(yValue > System.Convert.ToDouble(0))
{yValue=System.Math.Log(yValue);}
else{throw new System.ArgumentException(ResMgr.GetString("ArgEx_MustBeGreaterThanZero"), "yData");}
}
// These running sums are all that is kept from the data. The sum of squared Y values is used only
// for goodness.
SumXY=SumXY+xValue*yValue;SumXsqr=SumXsqr+xValue*xValue;SumYsqr=SumYsqr+yValue*yValue;
SumX+=xValue;SumY+=yValue;i+=2;}
// MeanX and MeanY hold the squared sums (ΣX)² and (ΣY)², and SxyMean holds ΣX·ΣY. Each is divided
// by Row where it is used.
MeanX=SumX*SumX;
MeanY=SumY*SumY;
SxyMean=SumX*SumY;
// SXsqr = ΣX² − (ΣX)²/n, which is n times the variance of X. It is zero when every X is equal, for
// instance identical x values, which leaves the slope undefined, so DivideByZeroException is
// thrown.
SXsqr=SumXsqr-MeanX/Row;
if(SXsqr == System.Convert.ToDouble(0))
{throw new System.DivideByZeroException(ResMgr.GetString("Ex_DivideByZero"));}
// This block runs on every call, since Ndeg is 1 and Strt starts at 0. Slope = (ΣXY − ΣX·ΣY/n) /
// SXsqr and intercept = (ΣY − slope·ΣX) / n. For (1,2), (2,4), (3,6): n = 3, ΣX = 6, ΣY = 12, ΣXY
// = 28, ΣX² = 14, SXsqr = 2, slope = (28 − 24)/2 = 2 and intercept = 0.
if(Ndeg>Strt){Strt=Ndeg;fixed(double* array0=&x[0]){if(regressionType==Regression.RegressionType.Linear || regressionType==Regression.RegressionType.Logarithmic){(*(array0 +1 ))=(SumXY -SxyMean/Row)/SXsqr;(*(array0 +System.Convert.ToInt32(0)))=(SumY-*(array0+1)*SumX)/Row;}
else if(regressionType==Regression.RegressionType.Exponential || regressionType==Regression.RegressionType.Power){(*(array0+1))=(SumXY -SxyMean/Row)/SXsqr;(*(array0 +0))=System.Math.Exp((SumY -*(array0+1)*SumX)/Row);}
// The slope is written to slot 1 first because the intercept formula reads it back from there. For
// Exponential and Power the intercept is ln c0, so Math.Exp recovers c0: points (0, 1) and (1, e)
// give ln y = 0 and 1, slope 1 and c0 = e^0 = 1. Both slots are copied into Cn while they are
// still pinned.
for(int I_k=0;I_k<=Ndeg;I_k++){Cn[I_k]=array0[I_k];}
}}
// SXsqr is reused as the goodness denominator Sxx·Syy, with Syy = ΣY² − (ΣY)²/n, and goodness is
// r² = (ΣXY − ΣX·ΣY/n)² / (Sxx·Syy) in the transformed scale. Sxx was already checked to be
// nonzero, so a zero denominator means every Y is equal, which is reported as 1. In the example
// above Syy = 56 − 48 = 8, giving 16 / (2·8) = 1.
c0=Cn[0];c1=Cn[1];SXsqr=(SumXsqr-MeanX/Row)*(SumYsqr-MeanY/Row);if(SXsqr == System.Convert.ToDouble(0))
{goodness = System.Convert.ToDouble(1);}
else{goodness=System.Math.Pow(SumXY -SxyMean/Row,2)/SXsqr;}
return;}
[Serializable]
private partial class QRDecomposition{
/// <summary>
/// QR holds the Householder vectors on and below the diagonal and R's off-diagonal entries above
/// it, with R's diagonal kept separately in Rdiag. m and n are the row and column counts. FullRank
/// returns false as soon as any Rdiag entry is exactly zero, with no tolerance.
/// </summary>
private double [,]QR;private int m;private int n;private double[]Rdiag;
///<Summary>Is the matrix full rank?</Summary>
public virtual bool FullRank{get{for(int j=0;j<n;j++){if(Rdiag[j]==0.000000)
{return false;}
}return true;}
}
///<Summary>
///Returns the Householder vectors
///in a columnwise fashion.
///</Summary>
public virtual Matrix H{get{Matrix X=new Matrix(m,n);double[,] H=X.InternalArray;
// Copies the entries of QR on and below the diagonal (i >= j) into the m-by-n array taken from X
// and zeroes the rest, which yields the Householder vectors column by column.
for(int i=0;i<m;i++){for(int j=0;j<n;j++){if(i>=j){H[i,j]=QR[i,j];}
else{H[i,j]=0;
}}
}return X;}
}
///<summary>Returns the upper triangular factor</summary>
public virtual Matrix R{get{Matrix X=new Matrix(n,n);double[,] R=X.InternalArray;
// R is n-by-n. Strictly upper entries come from QR and the diagonal comes from Rdiag, not QR,
// because QR's lower part holds the Householder vectors; everything below the diagonal is zero.
for(int i=0;i<n;i++){for(int j=0;j<n;j++){if(i<j){R[i,j]=QR[i,j];
}else if(i==j){R[i,j]=Rdiag[i];
}else{R[i,j]=0;
}}
}return X;}
}
}
/// <summary>
/// CommonRegression branches on Linear, Exponential, Logarithmic and Power to choose which values
/// get log-transformed and whether the intercept is exponentiated. The polynomial calls here pass
/// no member of this enum.
/// </summary>
internal enum RegressionType{Linear,Exponential,Logarithmic,Power,Polynomial}
}
}
