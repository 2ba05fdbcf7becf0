/*
 * Extends Shape with a count of data points per drawn point. DrawnPointStyleConverter turns it
 * into a display string and into designer constructor arguments. Changing the count repaints the
 * parent graph when one is attached.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;

namespace Agilent.TMFramework.DataVisualization {
	[TypeConverter(typeof(DrawnPointStyleConverter))]

	internal class DrawnPointStyle : Shape {
		private int m_dataPointsPerDrawnPoint;
		public DrawnPointStyle() {
			m_dataPointsPerDrawnPoint = 1;
		}
		
		public DrawnPointStyle(Color color, ShapeStyle shape, ShapeSize shapeSize, float lineThickness, bool visible, int pntCnt) {
			Color = color;
			Type = shape;
			Size = shapeSize;
			LineThickness = lineThickness;
			Visible = visible;
			m_dataPointsPerDrawnPoint = pntCnt;
		}		
			



		[DefaultValue(1)]
		[Description("Specify drawn point density.")]
		[Category("Graph")]
		public int DataPointsPerDrawnPoint{
			get{
				return m_dataPointsPerDrawnPoint;
			}
			// Assigning the same count is ignored and causes no repaint.
			set{
				if(m_dataPointsPerDrawnPoint != value){
					m_dataPointsPerDrawnPoint = value;
					if(Parent != null){
						Parent.Invalidate();
					}
				}
			}
		}



		
	}
}
