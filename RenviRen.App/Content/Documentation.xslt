<?xml version="1.0" encoding="utf-8"?>
<!-- Turns the documentation data (its frame and its pages, each drawn to an image) into XSL-FO:
     one landscape page per documentation page, the page's image filling the frame. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:fo="http://www.w3.org/1999/XSL/Format">
  <xsl:output method="xml" encoding="utf-8" />
  <xsl:template match="/*">
    <fo:root>
      <fo:layout-master-set>
        <fo:simple-page-master master-name="page" page-width="{Frame/@paperWidth}" page-height="{Frame/@paperHeight}" margin="{Frame/@margin}">
          <fo:region-body />
        </fo:simple-page-master>
      </fo:layout-master-set>
      <fo:page-sequence master-reference="page">
        <fo:flow flow-name="xsl-region-body">
          <xsl:for-each select="Pages/Page">
            <fo:block>
              <xsl:if test="position() &gt; 1">
                <xsl:attribute name="break-before">page</xsl:attribute>
              </xsl:if>
              <fo:external-graphic src="url({@image})" content-width="{@width}" content-height="{@height}" />
            </fo:block>
          </xsl:for-each>
        </fo:flow>
      </fo:page-sequence>
    </fo:root>
  </xsl:template>
</xsl:stylesheet>
